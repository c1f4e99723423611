/*
 * Gives subclasses cached access to sibling components: each property calls GetComponent only when
 * its field is empty, then keeps the result; Awake fills the transform and controller up front.
 */
using UnityEngine;

public class CacheBehaviour : MonoBehaviour {

	[System.NonSerialized, HideInInspector] private CharacterController _characterController;
	[System.NonSerialized, HideInInspector] private Transform _transform;
	[System.NonSerialized, HideInInspector] private AudioSource _audio;
	[System.NonSerialized, HideInInspector] private Collider _collider;
	[System.NonSerialized, HideInInspector] private Rigidbody _rigidbody;


	/// <summary>
	/// Overrides should call base.Awake, or these two fields fill lazily instead.
	/// </summary>
	public virtual void Awake()
	{
		this._transform = base.GetComponent<Transform>();
		this._characterController = base.GetComponent<CharacterController>();
	}

	public CharacterController characterController 
	{
		get 
		{
			// Unity treats null or destroyed components as false, so those are fetched again; a
			// missing component is looked up on every call.
			if (this._characterController){
				 return this._characterController;
			} else {
				return this._characterController = base.GetComponent<CharacterController>();
			}
		}
	}

	/// <summary>
	/// new hides the inherited members of these names for callers typed as CacheBehaviour.
	/// </summary>
	public new Transform transform 
	{
		get 
		{
			if (this._transform){
				 return this._transform;
			} else {
				return this._transform = base.GetComponent<Transform>();
			}
		}
	}

	public new AudioSource audio 
	{
		get 
		{
			if (this._audio){
				 return this._audio;
			} else {
				return this._audio = base.GetComponent<AudioSource>();
			}
		}
	}

	public new Collider collider 
	{
		get 
		{
			if (this._collider){
				 return this._collider;
			} else {
				return this._collider = base.GetComponent<Collider>();
			}
		}
	}

	public new Rigidbody rigidbody 
	{
		get 
		{
			if (this._rigidbody){
				 return this._rigidbody;
			} else {
				return this._rigidbody = base.GetComponent<Rigidbody>();
			}
		}	
	}
}
