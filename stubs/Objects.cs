// Stand-in for the Unity engine's objects: Object, GameObject, Component, Transform, Behaviour and MonoBehaviour,
// with only the members that the scripts in src/ call and that the start program uses to build a scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		public string name;

		/// <summary>Copies the object that original is or belongs to, with its components and their field values,
		/// into play at the given place, and returns the copy in the original's type.</summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			GameObject copy = new GameObject(source.name) { tag = source.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component component in source.components.Where(c => !(c is Transform)))
				copy.Attach((Component)component.MemberwiseClone());
			Engine.Record($"spawned {copy.name} at {position}");
			Engine.Awake(copy);
			return original is GameObject ? (T)(Object)copy : (T)(Object)copy.GetComponent(original.GetType());
		}

		/// <summary>Removes a GameObject from play at the end of this frame, or t seconds from now.</summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj is GameObject gameObject)
				Engine.Destroy(gameObject, t);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, awake;

		/// <summary>A new object belongs to the scene being built or played.</summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public static GameObject Find(string name) => Engine.Objects().FirstOrDefault(o => o.name == name);

		public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

		internal Component Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		/// <summary>Its behaviours' Main runs the first time it is active in play.</summary>
		public void SetActive(bool value)
		{
			active = value;
			if (value && !Engine.building && Engine.scene.Contains(this))
				Engine.Awake(this);
		}

		/// <summary>Calls the method on every component that has it.</summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Component[] receivers = components.Where(c => Engine.Handler(c, methodName) != null).ToArray();
			if (receivers.Length == 0 && options == SendMessageOptions.RequireReceiver)
				Debug.Log($"SendMessage {methodName} has no receiver on {name}");
			foreach (Component receiver in receivers)
				Engine.Call(receiver, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		public void SendMessage(string methodName, object value, SendMessageOptions options) => gameObject.SendMessage(methodName, value, options);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.InvokeRepeating(this, methodName, time, repeatRate);

		public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
	}
}
