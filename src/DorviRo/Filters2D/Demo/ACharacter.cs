/*
 * Abstract base for the demo characters: Awake caches the Animator, Rigidbody2D and
 * SpriteRenderer, and GoingRight mirrors the sprite.
 */
using UnityEngine;

namespace DorviRo.Filters2D.Demo
{

	public abstract class ACharacter : MonoBehaviour
	{

		public float Speed;
		protected Animator _animator;
		protected Rigidbody2D _rigidbody2D;
		protected SpriteRenderer _spriteRenderer;
		protected bool _goingRight = true;

		public bool GoingRight
		{
			get
			{
				return _goingRight;
			}
			set
			{
				// flipX is set when facing left; _spriteRenderer is assigned in Awake, so this
				// setter needs Awake to have run first.
				_goingRight = value;
				_spriteRenderer.flipX = !_goingRight;
			}
		}

		private void Awake()
		{
			_animator = GetComponent<Animator>();
			_rigidbody2D = GetComponent<Rigidbody2D>();
			_spriteRenderer = GetComponent<SpriteRenderer>();
		}

	}

}
