/*
 * WindowSystem keeps the open UnoWindows in an ordered list whose last entry is the top window.
 * UnoWindow.Open and Close raise a cancelable event first, then update IsOpen and the shared list,
 * then run an overridable animation whose callback raises the completion event. The default
 * animations call back at once, so the whole sequence runs synchronously unless a subclass delays
 * it.
 */
using System;
using UnityEngine;

namespace Talmenix.Uno
{
	public sealed class WindowSystem : LazyEasyAccess<WindowSystem>
	{
		System.Collections.Generic.List<UnoWindow> windowStack;

		public WindowSystem()
		{
			windowStack = new System.Collections.Generic.List<UnoWindow>();
		}

		public System.Collections.Generic.IList<UnoWindow> WindowStack
		{
			get
			{
				return windowStack.AsReadOnly();
			}
		}

		public UnoWindow TopWindow
		{
			get
			{
				if (windowStack.Count > 0)
				{
					return windowStack[windowStack.Count - 1];
				}
				return null;
			}
		}

		public bool HasWindow(UnoWindow win)
		{
			return windowStack.Contains(win);
		}

		public void CloseAll()
		{
			int cnt = windowStack.Count;
			// Walks from the end because each successful Close removes its window from the list; a
			// canceled close leaves it in place and the loop moves on.
			while (cnt-- > 0)
			{
				windowStack[cnt].Close();
			}
		}

		public void AddToStack(UnoWindow win)
		{
			// Removing first keeps each window listed once and moves a re-added one to the top.
			RemoveFromStack(win);
			windowStack.Add(win);
		}

		public void RemoveFromStack(UnoWindow win)
		{
			var idx = windowStack.IndexOf(win);
			if (idx >= 0)
			{
				windowStack.RemoveAt(idx);
			}
		}

		public void CheckWindowsValidity()
		{
			foreach (var w in windowStack)
			{
				// Only logs; listed windows stay in place.
				if (!w.IsOpen || !w.gameObject.activeInHierarchy)
				{
					Debug.LogError( "window:" + w.GetType().FullName + "is wrongly closed, please check!.");
				}
			}
		}
	}

	public abstract class UnoWindow : MonoBehaviour
	{
		protected UnoWindow()
		{
		}

		public event EventHandler<CancelableEventArgs> OnOpen;
		public event EventHandler OnOpenComplete;

		public event EventHandler<CancelableEventArgs> OnClose;
		public event EventHandler OnCloseComplete;

		public bool IsOpen { get; protected set; }

		public void Open()
		{
			if (this.IsOpen) return;

			LazyEasyAccess<WindowSystem>.Ins.CheckWindowsValidity();

			if (OnOpen != null)
			{
				var args = new CancelableEventArgs();
				OnOpen(this, args);
				// If Canceled is true after the handlers run, the open stops before IsOpen or the
				// list change.
				if (args.Canceled)
				{
					return;
				}
			}

			this.IsOpen = true;
			LazyEasyAccess<WindowSystem>.Ins.AddToStack(this);
			this.gameObject.SetActive(true);

			this.PlayOpenAnimation(() =>
			{
				if (OnOpenComplete != null)
				{
					OnOpenComplete(this, EventArgs.Empty);
				}
			});
		}

		public void Close()
		{
			if (!this.IsOpen) return;

			if (OnClose != null)
			{
				var args = new CancelableEventArgs();
				OnClose(this, args);
				if (args.Canceled)
				{
					return;
				}
			}

			this.IsOpen = false;
			LazyEasyAccess<WindowSystem>.Ins.RemoveFromStack(this);
			this.PlayCloseAnimation(() =>
			{
				if (OnCloseComplete != null)
				{
					OnCloseComplete(this, EventArgs.Empty);
				}

				// Deactivation waits for the close animation callback, after OnCloseComplete.
				this.gameObject.SetActive(false);
			});
		}

		protected virtual void PlayOpenAnimation(Action onComplete)
		{
			onComplete();
		}

		protected virtual void PlayCloseAnimation(Action onComplete)
		{
			onComplete();
		}
	}
}
