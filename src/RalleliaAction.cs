/*
 * Moves a character with its NavMeshAgent if it has one, otherwise straight toward destination
 * each frame. Update detects arrival, turns to turnTarget and calls Arrived, which subclasses
 * override. Arrived resumes the interpreter once when startInterpreterWork is set.
 */
using UnityEngine;

/// <summary>
/// RalleliaAction: geskriptete Bewegung einer Figur (goTo, lookTo): hingehen, sich zum Ziel drehen.
/// Mit startInterpreterWork läuft das Drehbuch nach der Ankunft weiter.
/// </summary>
public class RalleliaAction : MonoBehaviour
{
	public bool dontMove;
	public bool startInterpreterWork;
	public float speed = 2;
	public bool walking;
	protected GameObject turnTarget;
	protected Vector3 destination;

	protected NavMeshAgent Agent()
	{
		return (NavMeshAgent)GetComponent(typeof(NavMeshAgent));
	}

	protected void WalkTo(Vector3 target, GameObject turnTo)
	{
		destination = target;
		turnTarget = turnTo;
		walking = true;
		if (Agent()) Agent().SetDestination(target);
	}

	public virtual void GoAndTurn(GameObject target, GameObject turnTo, bool run)
	{
		WalkTo(target.transform.position, turnTo);
	}

	public virtual void ActionBG(Vector3 target, bool run)
	{
		WalkTo(target, null);
	}

	public virtual void LookObj(GameObject self, GameObject target, bool run)
	{
		Turn(self, target);
	}

	protected void Turn(GameObject self, GameObject target)
	{
		Vector3 d = target.transform.position - self.transform.position;
		// Zeroing y keeps the turn around the vertical axis only. A target at nearly the same spot
		// is skipped, avoiding a zero look direction.
		d.y = 0;
		if (d.magnitude > 0.001f) self.transform.rotation = Quaternion.LookRotation(d);
	}

	public virtual void StopAction()
	{
		walking = false;
		if (Agent()) Agent().Stop();
	}

	public virtual void CancelAction()
	{
		turnTarget = null;
	}

	public virtual void Update()
	{
		if (!walking) return;
		NavMeshAgent agent = Agent();
		// With an agent, arrival means it has no path and none pending.
		if (agent) { if (agent.hasPath || agent.pathPending) return; }
		else
		{
			// At speed 2 and a 0.02 s frame the character moves 0.04 units.
			transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
			if (Vector3.Distance(transform.position, destination) > 0.001f) return;
		}
		walking = false;
		if (turnTarget) Turn(gameObject, turnTarget);
		Arrived();
	}

	protected virtual void Arrived()
	{
		if (!startInterpreterWork) return;
		// Cleared before the call, so the interpreter is resumed only once per set.
		startInterpreterWork = false;
		((Interpreter)GameObject.Find("PanelInventory").GetComponent(typeof(Interpreter))).ResetInterpreterWork();
	}
}
