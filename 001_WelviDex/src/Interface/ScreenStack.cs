/*
 * Keeps a stack of Navigatable screens in which only the top one is active. Show deactivates the
 * current top with NavigateFrom(Up), then activates and pushes the new screen. Back saves dirty
 * settings and calls GoBackOne, which pops the top with NavigateFrom(Down) and re-activates the
 * screen beneath with NavigateTo(Down). Every move stamps lastAction so that CanExecuteAction
 * throttles the next one. Awake creates the stack, and Start then pushes the start screen.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using InControl;
using UnityEngine.EventSystems;
using System;
using System.Linq;
using DarkTonic.MasterAudio;
using WelviDex.SettingStorage;

namespace Interface
{
    public class ScreenStack : MonoBehaviour, ICancelHandler
    {
        /// <summary>
        /// This is the minimum frame gap between stack actions. With lastAction at frame 100, frame
        /// 101 gives a difference of 1 and is refused, while frame 102 gives 2 and is allowed.
        /// </summary>
        private const int FRAME_ACTION_DELAY = 2;

        [Header("Stack Settings")]
        [SerializeField]
        private InControlInputModule inputModule;

        [SerializeField]
        private Navigatable showOnStart;

        [Header("Audio")]
        [SerializeField]
        private string navigateUpSound;

        [SerializeField]
        private string navigateDownSound;

        /// <summary>
        /// The top entry is the active screen. The stack is created in Awake, so every member that
        /// touches Stack assumes Awake has already run.
        /// </summary>
        private Stack<Navigatable> stack;

        private ModalBox modal;

        private IGameSettingStorage settingStorage;

        /// <summary>
        /// We're doing shit like enter on a confirm, and it actually will go up a screen, when we really only
        /// wanted to do it once. This is how we prevent this.
        /// </summary>
        protected int lastAction;

        protected Stack<Navigatable> Stack
        {
            get
            {
                return stack;
            }
        }

        protected ModalBox Modal
        {
            get
            {
                return modal;
            }
        }

        public ReadOnlyCollection<Navigatable> ReadStack
        {
            get
            {
                if (Stack == null) return null;
                // Stack<T> enumerates from the top, so index 0 of this copy is the active screen.
                // The copy does not follow later pushes or pops.
                return Stack.ToList().AsReadOnly();
            }
        }

        protected bool CanExecuteAction
        {
            get
            {
                return (Time.frameCount - lastAction) >= FRAME_ACTION_DELAY;
            }
        }

        protected IGameSettingStorage SettingStorage
        {
            get
            {
                return settingStorage;
            }
        }

        protected virtual void Awake()
        {
            stack = new Stack<Navigatable>();
        }

        protected virtual void Start()
        {
            settingStorage = ServiceLocator.Resolve<IGameSettingStorage>();

            modal = ModalBox.Current;

            // ForceShow is used so the start screen is pushed even when the frame throttle would
            // refuse it, and without the navigate-up sound.
            if (showOnStart != null)
            {
                // We don't want sounds playing, and such.
                ForceShow(showOnStart);
            }
        }

        protected virtual void Update()
        {
            // Cancel is polled here only while nothing is selected. When something is selected,
            // cancel arrives through OnCancel instead, and both paths check the input module.
            if (EventSystem.current.currentSelectedGameObject == null)
            {
                HandleMoveBack();
            }
        }

        private void HandleMoveBack()
        {
            // Current global navigation.
            if (inputModule == null) return;

            // If we cancel (Escape), then we go back.
            if (inputModule.CancelWasPressed)
            {
                Back();
            }
        }

        public virtual void OnCancel(BaseEventData eventData)
        {
            HandleMoveBack();
        }

        /// <summary>
        /// This call is ignored for a null screen and while the throttle is active, so one press
        /// cannot push twice.
        /// </summary>
        public virtual void Show(Navigatable navigatable)
        {
            if (navigatable == null || !CanExecuteAction) return;

            // We already have one showing, deactivate it.
            if (Stack.Count >= 1)
            {
                Stack.Peek().NavigateFrom(ScreenStack.Direction.Up);
            }

            PlaySound(navigateUpSound);
            navigatable.NavigateTo(ScreenStack.Direction.Up);
            Stack.Push(navigatable);

            RaiseOnShowNagivatable(navigatable);
            // Stamping the frame here blocks any further Show, Back or GoBackOne for
            // FRAME_ACTION_DELAY frames.
            lastAction = Time.frameCount;
        }

        /// <summary>
        /// Runs the same steps as Show, minus the throttle check and the sound. It still stamps
        /// lastAction, so a Show right afterwards is refused.
        /// </summary>
        private void ForceShow(Navigatable navigatable)
        {
            if (navigatable == null) return;

            // We already have one showing, deactivate it.
            if (Stack.Count >= 1)
            {
                Stack.Peek().NavigateFrom(ScreenStack.Direction.Up);
            }

            navigatable.NavigateTo(ScreenStack.Direction.Up);
            Stack.Push(navigatable);

            RaiseOnShowNagivatable(navigatable);
            lastAction = Time.frameCount;
        }

        public virtual void Back()
        {
            // We can't go back if there isn't at least 2.
            if (Stack.Count < 2 || !CanExecuteAction) return;

            Navigatable navigatable = Stack.Peek();
            // A screen that can't be navigated from blocks going back.
            if (!navigatable.CanNavigateFrom) return;

            // The save runs before the pop, so the leaving screen's changes are persisted.
            if (navigatable.IsDirty)
            {
                settingStorage.Save();
            }

            GoBackOne();
        }

        public bool Contains(Navigatable navigatable)
        {
            return Stack.Contains(navigatable);
        }

        /// <summary>
        /// Pops every screen except the bottom one, with no hide events. The bottom screen does not
        /// get NavigateTo.
        /// </summary>
        public virtual void Clear()
        {
            // Skip the first one.
            while (Stack.Count >= 2)
            {
                Navigatable navigatable = Stack.Pop();
                navigatable.NavigateFrom(ScreenStack.Direction.Down);
            }
        }

        /// <summary>
        /// Requires at least two screens, which Back ensures. With only one, the Peek after the Pop
        /// throws on the empty stack.
        /// </summary>
        protected virtual void GoBackOne()
        {
            Navigatable current = Stack.Pop();
            current.NavigateFrom(ScreenStack.Direction.Down);
            RaiseOnHideNavigatable(current);

            // Peek at the one below, which is always there because of the count
            // check.
            Navigatable next = Stack.Peek();
            next.NavigateTo(ScreenStack.Direction.Down);
            RaiseOnShowNagivatable(next);

            PlaySound(navigateDownSound);
            lastAction = Time.frameCount;
        }

        private void PlaySound(string soundName)
        {
            if (string.IsNullOrEmpty(soundName)) return;

            MasterAudio.PlaySound(soundName, 1f);
        }

        /// <summary>
        /// OnShowNavigatable fires for each screen made top by Show, ForceShow or GoBackOne.
        /// OnHideNavigatable fires only for screens popped by GoBackOne, not for those removed by
        /// Clear.
        /// </summary>
        public event Action<Navigatable> OnShowNavigatable;
        public event Action<Navigatable> OnHideNavigatable;

        protected virtual void RaiseOnHideNavigatable(Navigatable obj)
        {
            if (OnHideNavigatable != null)
            {
                OnHideNavigatable(obj);
            }
        }

        protected virtual void RaiseOnShowNagivatable(Navigatable obj)
        {
            if (OnShowNavigatable != null)
            {
                OnShowNavigatable(obj);
            }
        }

        public enum Direction
        {
            Up,
            Down
        }
    }
}
