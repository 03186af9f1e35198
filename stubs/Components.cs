// Stands in for Unity's Animator, audio, Camera, Renderer/Material and RuntimePlatform: values kept, nothing played or rendered; the Animator's current state comes from controller data the host gives.
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { On = 1, ShadowsOnly = 3 }
}

namespace UnityEngine
{
	using UnityEngine.Rendering;

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, IPhonePlayer = 8 }

	public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1 }

	/// <summary>Host data: the states of an animator, each with the parameter values that select it.</summary>
	public class AnimatorController : Object
	{
		public List<AnimatorState> states = new List<AnimatorState>();
	}

	/// <summary>A state by its full name ("Base Layer.Fly") and the parameter values (a bool as 1 or 0) that must all hold to enter it; a state without conditions is only entered by Play or as the first (default) state.</summary>
	public class AnimatorState
	{
		public string name;
		public List<(string parameter, float value)> conditions;
		public AnimatorState(string name, params (string parameter, float value)[] conditions)
		{
			this.name = name;
			this.conditions = new List<(string, float)>(conditions);
		}
		public string shortName => name.Substring(name.LastIndexOf('.') + 1);
	}

	public struct AnimatorStateInfo
	{
		internal string name;
		public int fullPathHash => Animator.StringToHash(name ?? "");
	}

	public class Animator : Behaviour
	{
		public AnimatorController runtimeAnimatorController;
		public List<string> parameterNames = new List<string>();
		public List<float> parameterValues = new List<float>();
		AnimatorState current;
		float _speed = 1f;

		public float speed { get => _speed; set => _speed = value; }

		public int GetInteger(string name) => (int)Get(name);
		public void SetInteger(string name, int value) => Set(name, value);
		public void SetFloat(string name, float value) => Set(name, value);
		public void SetBool(string name, bool value) => Set(name, value ? 1f : 0f);

		public void Play(string stateName)
		{
			AnimatorState s = runtimeAnimatorController?.states.Find(st => st.name == stateName || st.shortName == stateName);
			if (s != null) current = s;
			else Debug.LogWarning("Animator.Play: state could not be found: " + stateName);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorState s = State();
			return new AnimatorStateInfo { name = s?.name };
		}

		/// <summary>Unity's id for a name; here a fixed 32-bit FNV-1a hash of the string.</summary>
		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name) { h ^= c; h *= 16777619; }
			return (int)h;
		}

		float Get(string name)
		{
			int i = parameterNames.IndexOf(name);
			return i < 0 ? 0f : parameterValues[i];
		}

		void Set(string name, float value)
		{
			int i = parameterNames.IndexOf(name);
			if (i < 0) { parameterNames.Add(name); parameterValues.Add(value); }
			else parameterValues[i] = value;
		}

		AnimatorState State()
		{
			if (current == null && runtimeAnimatorController != null && runtimeAnimatorController.states.Count > 0)
				current = runtimeAnimatorController.states[0];
			return current;
		}

		/// <summary>The frame's animation step, after Update as in Unity: parameters set since take effect there.</summary>
		internal static void Step() { foreach (GameObject g in EngineLoop.Objects) if (g.activeInHierarchy) foreach (Animator a in g.GetComponents<Animator>()) if (a.enabled) a.Evaluate(); }

		// The first state whose conditions all hold becomes current; with none, the state stays. A stopped animator (speed 0) keeps its state.
		void Evaluate()
		{
			if (runtimeAnimatorController == null || _speed == 0f) return;
			foreach (AnimatorState s in runtimeAnimatorController.states)
				if (s.conditions.Count > 0 && s.conditions.TrueForAll(c => Get(c.parameter) == c.value)) { current = s; return; }
		}
	}

	public class AudioClip : Object
	{
		/// <summary>Seconds; settable so the host can make placeholder clips.</summary>
		public float length { get; set; }
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
	}

	public class AudioSource : Behaviour
	{
		float _volume = 1f, _time, mark;
		bool playing, paused;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get => _volume; set => _volume = Mathf.Clamp(value, 0f, 1f); }
		public bool isPlaying { get { Advance(); return playing && !paused && isActiveAndEnabled; } }

		public void Play()
		{
			if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
			playing = true; paused = false; _time = 0f; mark = Time.unscaledTime;
		}
		public void Pause() { Advance(); paused = true; }
		public void UnPause() { Advance(); paused = false; }
		public void Stop() { playing = paused = false; _time = 0f; }

		// Plays on in unscaled time, as audio ignores Time.timeScale; a clip that is not looping stops at its end.
		void Advance()
		{
			if (playing && !paused) _time += Time.unscaledTime - mark;
			mark = Time.unscaledTime;
			float len = clip != null ? clip.length : 0f;
			if (playing && _time >= len)
			{
				if (loop && len > 0f) _time %= len;
				else Stop();
			}
		}
	}

	public class Camera : Behaviour
	{
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineLoop.Objects)
				{
					if (!go.activeInHierarchy || go.tag != "MainCamera") continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
	}

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
	}

	public class Renderer : Component
	{
		Material[] shared = new Material[0];

		public bool enabled { get; set; } = true;
		public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
		// As in Unity, the arrays handed out are copies; the materials in them are the renderer's own.
		public Material[] sharedMaterials { get => (Material[])shared.Clone(); set => shared = (Material[])value.Clone(); }
	}

	public class SkinnedMeshRenderer : Renderer { }
}
