// Part of the engine stand-in (UnityEngine.UI): a button. A left click or a submit while it is
// selected runs its onClick, if it is active and interactable.
using System;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// A selectable that runs its <see cref="onClick"/> when clicked or submitted.
	/// </summary>
	public class Button : Selectable, IPointerClickHandler, ISubmitHandler
	{
		/// <summary>The event a button raises when pressed.</summary>
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		[SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		protected Button()
		{
		}

		public ButtonClickedEvent onClick
		{
			get { return m_OnClick; }
			set { m_OnClick = value; }
		}

		private void Press()
		{
			if (!IsActive() || !IsInteractable())
			{
				return;
			}

			m_OnClick.Invoke();
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}

			Press();
		}

		/// <summary>Runs onClick, shows the pressed state, and goes back to the current state after the fade.</summary>
		public virtual void OnSubmit(BaseEventData eventData)
		{
			Press();
			if (!IsActive() || !IsInteractable())
			{
				return;
			}

			DoStateTransition(SelectionState.Pressed, false);
			StartCoroutine(OnFinishSubmit());
		}

		private IEnumerator OnFinishSubmit()
		{
			float fadeTime = colors.fadeDuration;
			float elapsed = 0f;
			while (elapsed < fadeTime)
			{
				elapsed += Time.unscaledDeltaTime;
				yield return null;
			}

			DoStateTransition(currentSelectionState, false);
		}
	}
}
