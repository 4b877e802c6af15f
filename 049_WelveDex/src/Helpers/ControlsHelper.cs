/*
 * Collects Windows Forms helpers: a depth-first walk over a control tree, a wait form shown and
 * closed through the DevExpress SplashScreenManager, searches for menu items by their Tag string,
 * and a mouse click sent through user32. The wait form methods share one static flag, so StopWait
 * closes a form only after some StartWait call has shown one. The menu searches go into submenus
 * and stop at the first match.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraSplashScreen;
using WelveDex.Forms;

namespace WelveDex.Helpers
{
	internal static class ControlsHelper
	{
		/// <summary>
		/// Set when a StartWait call shows the wait form; StopWait checks it before closing.
		/// </summary>
		private static bool _waitFormDisplayed;

		[DllImport("user32.dll", EntryPoint = "ClientToScreen")]
		private static extern bool ClientToScreen(IntPtr hWnd, ref Point lpPoint);

		[DllImport("user32.dll", EntryPoint = "SendInput")]
		internal static extern uint SendInput(uint nInputs, [In][MarshalAs(UnmanagedType.LPArray)]
		INPUT[] pInputs, int cbSize);

		internal struct INPUT
		{
			public uint Type;
			public MOUSEKEYBDHARDWAREINPUT Data;
		}

		/// <summary>
		/// Explicit layout puts Mouse at offset zero, so this struct fills the union slot of INPUT
		/// that SendInput reads.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
		internal struct MOUSEKEYBDHARDWAREINPUT
		{
			[FieldOffset(0)]
			public MOUSEINPUT Mouse;
		}

		internal struct MOUSEINPUT
		{
			public int X;
			public int Y;
			public uint MouseData;
			public uint Flags;
			public uint Time;
			public IntPtr ExtraInfo;
		}

		/// <summary>
		/// Yields root first, then its descendants depth-first. Children are pushed in collection
		/// order and popped in reverse, so a root with children A and B yields root, then B and its
		/// subtree, then A. The walk is lazy and runs only as the caller enumerates.
		/// </summary>
		public static IEnumerable<Control> GetAllChildren(this Control root)
		{
			var stack = new Stack<Control>();
			stack.Push(root);
			while (stack.Any())
			{
				Control next = stack.Pop();
				foreach (Control child in next.Controls)
					stack.Push(child);
				yield return next;
			}
		}

		public static void StartWait()
		{
			// While a splash form is already visible, no second form is shown.
			if (SplashScreenManager.Default == null || !SplashScreenManager.Default.IsSplashFormVisible)
			{
				SplashScreenManager.ShowForm(SystemHelper.MainForm(), typeof(WaitForm1),true,true);
				_waitFormDisplayed = true;
			}
		}

		public static void StartWait(string description, string caption = "")
		{
			if (SplashScreenManager.Default == null || !SplashScreenManager.Default.IsSplashFormVisible)
			{
				SplashScreenManager.ShowForm(SystemHelper.MainForm(), typeof(WaitForm1), true,
					true);
				// Default is checked again after ShowForm. An empty description or caption leaves
				// the form's own text.
				if (SplashScreenManager.Default != null)
				{
					if (!string.IsNullOrEmpty(description))
						SplashScreenManager.Default.SetWaitFormDescription(description);
					if (!string.IsNullOrEmpty(caption))
						SplashScreenManager.Default.SetWaitFormCaption(caption);
				}
				_waitFormDisplayed = true;
			}
		}

		public static void StopWait()
		{
			if (_waitFormDisplayed)
				SplashScreenManager.CloseForm(false);
		}

		/// <summary>
		/// Compares each menu item's Tag with menuName, then searches that item's drop-down before
		/// its next sibling, and returns the first match or null. Tag must be a string or null, or
		/// the cast throws.
		/// </summary>
		internal static ToolStripMenuItem LookForMenu(ToolStrip menuStrip, string menuName, ToolStripMenuItem parent)
		{
			ToolStripMenuItem menu = null;
			if (parent == null)
			{
				foreach (var item in menuStrip.Items)
				{
					var mitem = item as ToolStripMenuItem;
					if (mitem == null)
						continue;

					var tag = (string)mitem.Tag;
					if (string.Equals(menuName, tag))
					{
						menu = mitem;
						break;
					}

					menu = LookForMenu(menuStrip, menuName, mitem);
					if (menu != null)
					{
						break;
					}
				}
			}
			else
			{
				foreach (var item in parent.DropDownItems)
				{
					
					var mItem = item as ToolStripMenuItem;
					if (mItem == null)
						continue;

					var tag = (string)mItem.Tag;
					if (!String.IsNullOrEmpty(tag) && string.Equals(menuName, tag))
					{
						menu = mItem;
						break;
					}

					menu = LookForMenu(menuStrip, menuName, mItem);
					if (menu != null)
					{
						break;
					}
				}
			}
			return menu;
		}

		/// <summary>
		/// The recursive call with a ToolStripMenuItem binds to the ToolStrip overload, so menu
		/// items found here are searched by that method. The match is returned as object.
		/// </summary>
		internal static object LookForMenu(ContextMenuStrip menuStrip, string menuName, ContextMenuStrip parent)
		{
			object menu = null;
			if (parent == null)
			{
				foreach (var item in menuStrip.Items)
				{
					var mitem = item as ToolStripMenuItem;
					var citem = item as ContextMenuStrip;
					if (citem != null)
					{
						var tag = (string)citem.Tag;
						if (string.Equals(menuName, tag))
						{
							menu = citem;
							break;
						}

						menu = LookForMenu(menuStrip, menuName, citem);
						if (menu != null)
						{
							break;
						}
					}

					if (mitem != null)
					{
						var tag = (string)mitem.Tag;
						if (string.Equals(menuName, tag))
						{
							menu = mitem;
							break;
						}

						menu = LookForMenu(menuStrip, menuName, mitem);
						if (menu != null)
						{
							break;
						}
					}
				}
			}
			else
			{
				foreach (var item in parent.Items)
				{
					var citem = item as ContextMenuStrip;
					if (citem == null)
						continue;

					var tag = (string)citem.Tag;
					if (string.Equals(menuName, tag))
					{
						menu = citem;
						break;
					}

					menu = LookForMenu(menuStrip, menuName, citem);
					if (menu != null)
					{
						break;
					}
				}
			}
			return menu;
		}

		/// <summary>
		/// Converts clientPoint to screen coordinates for wndHandle and puts the cursor there. It
		/// sends two mouse inputs that differ only in Flags in one SendInput call, then restores
		/// the cursor.
		/// </summary>
		public static void ClickOnPoint(IntPtr wndHandle, Point clientPoint)
		{
			var oldPos = Cursor.Position;

			ClientToScreen(wndHandle, ref clientPoint);
			Cursor.Position = new Point(clientPoint.X, clientPoint.Y);

			var input = new INPUT {Type = 0};
			input.Data.Mouse.Flags = 0x0002;
			var input2 = new INPUT {Type = 0};
			input2.Data.Mouse.Flags = 0x0004;
			var inputs = new[] { input,input2 };
			SendInput((uint)inputs.Length, inputs, Marshal.SizeOf(typeof(INPUT)));
			Cursor.Position = oldPos;
		}
	}
}
