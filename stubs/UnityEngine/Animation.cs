// Stand-in for the Unity engine: Animator, which keeps its controller's parameters and animates nothing (not Unity's code).
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

	public class AnimatorControllerParameter
	{
		public string name { get; set; }
		public AnimatorControllerParameterType type { get; set; }
	}

	public class Animator : Behaviour
	{
		class Parameter { public string name; public AnimatorControllerParameterType type; public int hash; public float value; }
		List<Parameter> declared = new List<Parameter>();

		internal override void ResetIdentity(GameObject go)
		{
			base.ResetIdentity(go);
			declared = declared.Select(p => new Parameter { name = p.name, type = p.type, hash = p.hash, value = p.value }).ToList();
		}

		/// <summary>The stand-in's own (not Unity's): the scene or prefab builder declares a parameter the animator's controller has.</summary>
		public void AddParameter(string name, AnimatorControllerParameterType type)
		{
			declared.RemoveAll(p => p.name == name);
			declared.Add(new Parameter { name = name, type = type, hash = StringToHash(name) });
		}

		public AnimatorControllerParameter[] parameters
		{
			get { return declared.Select(p => new AnimatorControllerParameter { name = p.name, type = p.type }).ToArray(); }
		}

		// A CRC-32 of the name's UTF-8 bytes: the same name always gives the same id.
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			return (int)~crc;
		}

		public void SetBool(string name, bool value) { Set(StringToHash(name), name, false, value ? 1 : 0); }
		public void SetBool(int id, bool value) { Set(id, null, false, value ? 1 : 0); }
		public bool GetBool(string name) { return Find(StringToHash(name), name, false) is Parameter p && p.value != 0; }
		public void SetInteger(string name, int value) { Set(StringToHash(name), name, true, value); }
		public int GetInteger(string name) { return Find(StringToHash(name), name, true) is Parameter p ? (int)p.value : 0; }
		public void SetTrigger(string name) { Set(StringToHash(name), name, false, 1, true); }
		public void SetTrigger(int id) { Set(id, null, false, 1, true); }
		public void ResetTrigger(int id) { Set(id, null, false, 0, true); }

		void Set(int hash, string name, bool integer, float value, bool trigger = false)
		{
			Parameter p = Find(hash, name, integer);
			if (p == null) return;
			if (trigger && p.type != AnimatorControllerParameterType.Trigger) { Engine.Write("Warning: Parameter type '" + p.type + "' does not match."); return; }
			p.value = value;
		}
		// The parameter of that id and kind (an int, or a bool or trigger); a warning as in the engine when there is none.
		Parameter Find(int hash, string name, bool integer)
		{
			Parameter p = declared.FirstOrDefault(x => x.hash == hash);
			if (p == null) { Engine.Write("Warning: Parameter '" + (name ?? "Hash " + hash) + "' does not exist."); return null; }
			bool isInt = p.type == AnimatorControllerParameterType.Int;
			bool isBool = p.type == AnimatorControllerParameterType.Bool || p.type == AnimatorControllerParameterType.Trigger;
			if (integer ? !isInt : !isBool) { Engine.Write("Warning: Parameter type '" + p.type + "' does not match."); return null; }
			return p;
		}
	}
}
