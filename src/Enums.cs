//Anordnungen der Touch-Buttons: klein am Objekt, an den Seiten, im Tooltip-Balken
public enum TouchLayouts { CenterSmallButtons, CenterSideButtons, OnTooltip }

/// <summary>
/// Values are numbered from zero in declaration order, so reordering them changes any stored
/// integer.
/// </summary>
public enum AspectRatioMode { Full4_3, InterfaceOnSide }

//Bodenart für die Schrittgeräusche (Wert aus SceneInfos.walkSoundType)
public enum walkSoundTypes { }

//Kombination mit einem Szenenobjekt oder einem Inventarobjekt
public enum ObjTypes { SceneKombination, InvKombination }
