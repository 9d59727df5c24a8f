// Stand-in for the UnityEngine.UI components that src/ and the example host use.
using System;

namespace UnityEngine.UI
{
	public class Image : Behaviour { }

	public class Button : Behaviour
	{
		public readonly ButtonClickedEvent onClick = new ButtonClickedEvent ();

		public class ButtonClickedEvent
		{
			event Action calls;

			public void AddListener (Action call)
			{
				calls += call;
			}

			public void Invoke ()
			{
				calls?.Invoke ();
			}
		}
	}
}
