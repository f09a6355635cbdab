// Stand-in for the Unity engine's animation: legacy Animation with clips, states and events, and
// Animator with a controller that the scene gives as data. No poses are computed: clips only keep
// time and fire their events by message, as in Unity. A plain stand-in.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public sealed class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

		public AnimationClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public void AddEvent(AnimationEvent evt)
		{
			events.Add(evt);
		}

		/// <summary>Fires the events in (from, to], or [from, to] for a fresh start; returns false if the object left.</summary>
		internal static void Fire(GameObject go, List<AnimationEvent> events, float from, float to, bool fresh)
		{
			foreach (AnimationEvent e in events.ToArray())
				if ((e.time > from || (fresh && e.time == from)) && e.time <= to && !go.destroyed)
					go.SendMessage(e.functionName, null, SendMessageOptions.RequireReceiver);
		}
	}

	public sealed class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public WrapMode wrapMode;
		public int layer;
		public float speed = 1;
		public float time;
		internal bool playing;
		internal bool fresh;
		internal float fadingOut = -1;

		public float normalizedTime
		{
			get { return clip.length > 0 ? time / clip.length : 1; }
			set { time = value * clip.length; }
		}
	}

	public sealed class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		[NonSerialized]
		List<AnimationState> states = new List<AnimationState>();
		[NonSerialized]
		bool autoPlayed;

		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { clip = clip, name = newName, wrapMode = clip.wrapMode });
		}

		public AnimationState this[string name]
		{
			get { return states.Find(s => s.name == name); }
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.playing;
		}

		public bool Play(string animation)
		{
			return Play(animation, PlayMode.StopSameLayer);
		}

		/// <summary>Starts the clip from its beginning unless it is playing already, stopping the others of its layer (or all).</summary>
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState s in states)
				if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer))
					s.playing = false;
			Start(state);
			return true;
		}

		/// <summary>Plays the state from its beginning unless it is playing already (or still fading out).</summary>
		void Start(AnimationState state)
		{
			if (!state.playing)
			{
				state.playing = true;
				state.fresh = true;
				state.time = 0;
			}
			state.fadingOut = -1;
			autoPlayed = true;
		}

		public void CrossFade(string animation)
		{
			CrossFade(animation, 0.3f);
		}

		/// <summary>
		/// Fades the clip in over fadeLength seconds: the others of its layer fade out, playing on
		/// (their time running) until the fade ends, as in Unity.
		/// </summary>
		public void CrossFade(string animation, float fadeLength)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				Play(animation);
				return;
			}
			foreach (AnimationState s in states)
				if (s != state && s.layer == state.layer && s.playing && s.fadingOut < 0)
					s.fadingOut = fadeLength;
			Start(state);
		}

		public void Stop()
		{
			foreach (AnimationState s in states)
			{
				s.playing = false;
				s.time = 0;
				s.fadingOut = -1;
			}
		}

		internal void Advance(float dt)
		{
			if (!autoPlayed)
			{
				autoPlayed = true;
				if (playAutomatically && clip != null)
					Play(clip.name);
			}
			foreach (AnimationState s in states.ToArray())
			{
				if (!s.playing)
					continue;
				if (s.fadingOut >= 0)
				{
					s.fadingOut -= dt;
					if (s.fadingOut <= 0)
					{
						s.playing = false;
						s.fadingOut = -1;
						continue;
					}
				}
				WrapMode wrap = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode != WrapMode.Default ? wrapMode : WrapMode.Once;
				float from = s.time;
				bool fresh = s.fresh;
				s.fresh = false;
				s.time += dt * s.speed;
				float length = s.clip.length;
				if (wrap == WrapMode.Loop && length > 0)
				{
					while (s.time > length && s.playing)
					{
						AnimationClip.Fire(gameObject, s.clip.events, from, length, fresh);
						s.time -= length;
						from = 0;
						fresh = true;
					}
					AnimationClip.Fire(gameObject, s.clip.events, from, s.time, fresh);
				}
				else
				{
					AnimationClip.Fire(gameObject, s.clip.events, from, Math.Min(s.time, length), fresh);
					if (s.time >= length && wrap != WrapMode.ClampForever)
					{
						s.playing = false;
						s.time = 0;
					}
				}
			}
		}

		internal override void Cloned(Component original)
		{
			states = new List<AnimationState>();
			foreach (AnimationState s in ((Animation)original).states)
				states.Add(new AnimationState { clip = s.clip, name = s.name, wrapMode = s.wrapMode, layer = s.layer, speed = s.speed });
		}
	}

	/// <summary>The animator's controller, the scene's data: states, the default one, and the states that bools enter.</summary>
	public class AnimatorController
	{
		internal class State
		{
			public string name;
			public int hash;
			public float length;
			public bool loop;
			public string next;
			public List<AnimationEvent> events;
		}

		internal readonly Dictionary<int, State> states = new Dictionary<int, State>();
		internal readonly List<KeyValuePair<string, string>> boolStates = new List<KeyValuePair<string, string>>();
		public string defaultState;

		/// <summary>A state by its full name ("Base Layer.run"); one that does not loop goes to next at its end.</summary>
		public void AddState(string fullName, float length, bool loop, string next = null, params AnimationEvent[] events)
		{
			states[Animator.StringToHash(fullName)] = new State { name = fullName, hash = Animator.StringToHash(fullName), length = length, loop = loop, next = next, events = new List<AnimationEvent>(events) };
		}

		/// <summary>Setting the bool true enters the state.</summary>
		public void BoolEnters(string boolName, string stateFullName)
		{
			boolStates.Add(new KeyValuePair<string, string>(boolName, stateFullName));
		}

		internal State Get(string fullName)
		{
			State s;
			return fullName != null && states.TryGetValue(Animator.StringToHash(fullName), out s) ? s : null;
		}
	}

	public struct AnimatorStateInfo
	{
		public int nameHash;
		public float normalizedTime;
		internal string fullName;

		public bool IsName(string name)
		{
			return fullName != null && (name == fullName || fullName.EndsWith("." + name));
		}
	}

	public sealed class Animator : Behaviour
	{
		public AnimatorController controller;
		[NonSerialized]
		Dictionary<string, float> floats = new Dictionary<string, float>();
		[NonSerialized]
		AnimatorController.State current;
		[NonSerialized]
		float time;
		[NonSerialized]
		bool fresh;

		/// <summary>The same string always gives the same number.</summary>
		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name)
				h = (h ^ c) * 16777619;
			return (int)h;
		}

		AnimatorController.State Current
		{
			get
			{
				if (current == null && controller != null)
					Enter(controller.Get(controller.defaultState));
				return current;
			}
		}

		void Enter(AnimatorController.State state)
		{
			current = state;
			time = 0;
			fresh = true;
		}

		public void SetBool(string name, bool value)
		{
			if (!value || controller == null)
				return;
			foreach (KeyValuePair<string, string> b in controller.boolStates)
			{
				AnimatorController.State target = controller.Get(b.Value);
				if (b.Key == name && target != null && Current != target)
					Enter(target);
			}
		}

		public void SetFloat(string name, float value)
		{
			floats[name] = value;
		}

		/// <summary>Plays the state from its start unless it is the current one.</summary>
		public void Play(int stateNameHash)
		{
			AnimatorController.State s;
			if (controller != null && controller.states.TryGetValue(stateNameHash, out s) && Current != s)
				Enter(s);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorController.State s = Current;
			if (s == null)
				return new AnimatorStateInfo();
			return new AnimatorStateInfo { nameHash = s.hash, fullName = s.name, normalizedTime = s.length > 0 ? time / s.length : 1 };
		}

		internal void Advance(float dt)
		{
			AnimatorController.State s = Current;
			if (s == null)
				return;
			float from = time;
			bool wasFresh = fresh;
			fresh = false;
			time += dt;
			if (s.loop && s.length > 0)
			{
				while (time > s.length && current == s)
				{
					AnimationClip.Fire(gameObject, s.events, from, s.length, wasFresh);
					time -= s.length;
					from = 0;
					wasFresh = true;
				}
				if (current == s)
					AnimationClip.Fire(gameObject, s.events, from, time, wasFresh);
			}
			else
			{
				AnimationClip.Fire(gameObject, s.events, from, Math.Min(time, s.length), wasFresh);
				if (current == s && time >= s.length && s.next != null)
					Enter(controller.Get(s.next));
			}
		}
	}
}
