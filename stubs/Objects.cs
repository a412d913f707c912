// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and transforms.
// Written for Montezuma Puzzle from the calls its scripts make; it holds only what they use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Object - anything the engine holds; false once destroyed.
	/// </summary>
	public class Object
	{
		public string name = "";
		internal bool isDestroyed = false;

		public static implicit operator bool( Object o )
		{
			return o != null && !o.isDestroyed;
		}

		/// <summary>
		/// Copies a game object with its children and components into the scene at position.
		/// </summary>
		public static Object Instantiate( Object original, Vector3 position, Quaternion rotation )
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = ((GameObject)original).Copy( map );
			foreach( Object o in map.Values )
			{
				if( o is Component c ) Engine.Remap( c, map );
			}
			Engine.pRoots.Add( copy );
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			return copy;
		}

		/// <summary>
		/// Takes a game object out of the scene.
		/// </summary>
		public static void Destroy( Object o )
		{
			((GameObject)o).transform.Detach();
			o.isDestroyed = true;
		}
	}

	/// <summary>
	/// GameObject - a named, tagged node of the scene holding components.
	/// </summary>
	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		private bool isActive = true;
		internal List<Component> pComponents = new List<Component>();

		public GameObject( string objectName ) : this( objectName, true )
		{
		}

		private GameObject( string objectName, bool isScene )
		{
			name = objectName;
			transform = new Transform();
			transform.gameObject = this;
			if( isScene ) Engine.pRoots.Add( this );
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return isActive; } }

		/// <summary>
		/// Active itself, under active parents, in the scene.
		/// </summary>
		public bool activeInHierarchy
		{
			get
			{
				Transform t = transform;
				while( t.parent != null )
				{
					if( !t.gameObject.isActive ) return false;
					t = t.parent;
				}
				return t.gameObject.isActive && Engine.pRoots.Contains( t.gameObject );
			}
		}

		public void SetActive( bool value )
		{
			isActive = value;
		}

		public T GetComponent<T>()
		{
			foreach( Component c in pComponents )
			{
				if( c is T t ) return t;
			}
			return default( T );
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			pComponents.Add( c );
			return c;
		}

		/// <summary>
		/// The first active object in the scene with this tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag( string objectTag )
		{
			foreach( GameObject g in Engine.Active() )
			{
				if( g.tag == objectTag ) return g;
			}
			return null;
		}

		/// <summary>
		/// Copies this object, its components and children, outside the scene; map pairs each original with its copy.
		/// </summary>
		internal GameObject Copy( Dictionary<Object, Object> map )
		{
			GameObject go = new GameObject( name, false );
			go.tag = tag;
			go.isActive = isActive;
			go.transform.localPosition = transform.localPosition;
			go.transform.localRotation = transform.localRotation;
			map[ this ] = go;
			map[ transform ] = go.transform;
			foreach( Component c in pComponents )
			{
				Component k = c.Clone();
				map[ c ] = k;
				go.pComponents.Add( k );
			}
			foreach( Transform t in transform.pChildren )
			{
				GameObject child = t.gameObject.Copy( map );
				child.transform.pParent = go.transform;
				go.transform.pChildren.Add( child.transform );
			}
			return go;
		}
	}

	/// <summary>
	/// Component - a part of a game object.
	/// </summary>
	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	/// <summary>
	/// MonoBehaviour - a script; the engine calls its Start once, then its Update every frame.
	/// </summary>
	public class MonoBehaviour : Component
	{
		internal bool isStarted = false;
	}

	/// <summary>
	/// Transform - position and rotation, relative to the parent.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		internal Transform pParent;
		internal List<Transform> pChildren = new List<Transform>();

		/// <summary>
		/// The parent; setting it keeps the world position.
		/// </summary>
		public Transform parent
		{
			get { return pParent; }
			set
			{
				Vector3 world = position;
				Detach();
				pParent = value;
				value.pChildren.Add( this );
				localPosition = world - value.position;
			}
		}

		public Vector3 position
		{
			get { return pParent == null ? localPosition : pParent.position + localPosition; }
		}

		internal void Detach()
		{
			if( pParent != null ) pParent.pChildren.Remove( this );
			else Engine.pRoots.Remove( gameObject );
			pParent = null;
		}
	}
}
