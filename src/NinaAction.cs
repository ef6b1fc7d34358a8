using UnityEngine;

/// <summary>
/// NinaAction: Bewegung der Spielfigur auf Klick. Sie geht hin, dreht sich zum Ziel und führt dann die Zeile Data.actionSave aus:
/// Spalte 13 nach einer Aktion, Spalte 11 nach dem Ansehen.
/// </summary>
public class NinaAction : RalleliaAction
{
	//auszuführende Spalte nach Ankunft, -1: keine
	public int pendingColumn = -1;

	/// <summary>
	/// The column is stored before walking because Arrived reads it when the walk ends. Without a
	/// walk target, arrival runs at once.
	/// </summary>
	private void Begin(GameObject walkTarget, GameObject lookTarget, int column)
	{
		pendingColumn = column;
		if (walkTarget) WalkTo(walkTarget.transform.position, lookTarget);
		else { walking = false; turnTarget = lookTarget; if (Agent()) Agent().Stop(); Arrive(); }
	}

	private void Arrive()
	{
		if (turnTarget) Turn(gameObject, turnTarget);
		Arrived();
	}

	public virtual void ActionBG(Vector3 target)
	{
		if (dontMove) return;
		// A background click drops any pending column, so arriving there runs nothing.
		pendingColumn = -1;
		WalkTo(target, null);
	}

	public virtual void ActionObj(GameObject walkTarget, GameObject lookTarget, int objIndex)
	{
		Begin(walkTarget, lookTarget, 13);
	}

	public virtual void ActionObjWithoutAni(GameObject walkTarget, GameObject lookTarget)
	{
		Begin(walkTarget, lookTarget, 13);
	}

	public virtual void ActionObjWithoutWalk(GameObject lookTarget)
	{
		Begin(null, lookTarget, 13);
	}

	public virtual void LookObj(GameObject walkTarget, GameObject lookTarget)
	{
		Begin(walkTarget, lookTarget, 11);
	}

	public virtual void LookTurn(GameObject lookTarget)
	{
		Begin(null, lookTarget, 11);
	}

	public override void CancelAction()
	{
		base.CancelAction();
		pendingColumn = -1;
	}

	public override void StopAction()
	{
		base.StopAction();
		pendingColumn = -1;
	}

	protected override void Arrived()
	{
		base.Arrived();
		// The column is read and cleared before SetAction, so an action started from there keeps
		// its own column and each arrival runs a column once.
		int column = pendingColumn;
		pendingColumn = -1;
		if (column != -1) ((Interpreter)GameObject.Find("PanelInventory").GetComponent(typeof(Interpreter))).SetAction(Data.actionSave, column);
	}
}
