// Stand-in for the Unity engine: MonoBehaviour, coroutines and WaitForSeconds on simulated time.
// Plain working code written for this project, not Unity's.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Component
	{
		internal bool awoken, enabledNow, started;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine c = new Coroutine (this, routine);
			Host.coroutines.Add (c);
			c.Step ();
			return c;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool done;
		Coroutine waitFor;
		long wakeFrame;
		double wakeTime;

		internal Coroutine (MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Ready {
			get { return Host.frame >= wakeFrame && Host.Now + 1e-4 >= wakeTime && (waitFor == null || waitFor.done); }
		}

		// Runs to the next yield: null waits a frame, WaitForSeconds simulated time, a Coroutine its end.
		internal void Step ()
		{
			done = true;
			if (!Host.Guard (() => done = !routine.MoveNext ()) || done)
				return;
			object y = routine.Current;
			waitFor = y as Coroutine;
			wakeFrame = Host.frame + 1;
			wakeTime = y is WaitForSeconds ? Host.Now + ((WaitForSeconds)y).seconds : 0;
		}
	}
}
