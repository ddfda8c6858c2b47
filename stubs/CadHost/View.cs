// Part of the CAD host stand-in: the document's view with its mouse, the view manager, manipulators and section view data.
using System;
using SolidWorks.Interop.swconst;
using SolidWorks.Interop.swpublished;

namespace SolidWorks.Interop.sldworks
{
	public interface IModelView
	{
		void GraphicsRedraw(object RectData);
		dynamic GetMouse();
		object GetModelDoc();
		int GetViewHWnd();
		void InitializeShading();
	}

	/// <summary>The one view of a document. Repaint raises RepaintNotify, GraphicsRenderPostNotify, BufferSwapNotify.</summary>
	public class ModelView : IModelView
	{
		internal readonly ModelDoc2 doc;
		bool painting, again;
		internal ModelView(ModelDoc2 doc) { this.doc = doc; Mouse = new Mouse(this); }

		public event DModelViewEvents_DestroyNotify2EventHandler DestroyNotify2;
		public event DModelViewEvents_RepaintNotifyEventHandler RepaintNotify;
		public event DModelViewEvents_GraphicsRenderPostNotifyEventHandler GraphicsRenderPostNotify;
		public event DModelViewEvents_BufferSwapNotifyEventHandler BufferSwapNotify;

		public Mouse Mouse { get; }

		/// <summary>Repaints now on the host's thread; from another thread the repaint is posted to the host window, if there is one.</summary>
		public void GraphicsRedraw(object RectData)
		{
			if (doc.app.OnHostThread)
				Repaint();
			else if (doc.app.ViewWindow?.IsHandleCreated == true)
				doc.app.ViewWindow.BeginInvoke((Action)Repaint);
		}
		public dynamic GetMouse() => Mouse;
		public object GetModelDoc() => doc;
		public int GetViewHWnd() => doc.app.ViewWindow != null ? doc.app.ViewWindow.Handle.ToInt32() : 0;
		public void InitializeShading() { } // the stand-in has no shading to set up

		/// <summary>Host action: the window repaints. A redraw asked for while painting repaints once more afterwards.</summary>
		public void Repaint()
		{
			if (painting) { again = true; return; }
			painting = true;
			try
			{
				for (int n = 0; n < 3; n++)
				{
					again = false;
					doc.app.Raise(this, nameof(RepaintNotify), 1);
					doc.app.Raise(this, nameof(GraphicsRenderPostNotify));
					doc.app.Raise(this, nameof(BufferSwapNotify));
					if (!again) break;
				}
			}
			finally { painting = false; }
		}
	}

	/// <summary>Host actions Press, Move, Release, Wheel raise the mouse events; wParam carries the held buttons as window messages do.</summary>
	public class Mouse
	{
		const int Left = 1, Middle = 0x10;
		readonly ModelView view;
		int buttons;
		internal Mouse(ModelView view) { this.view = view; }

		public event DMouseEvents_MouseMoveNotifyEventHandler MouseMoveNotify;
		public event DMouseEvents_MouseLBtnDownNotifyEventHandler MouseLBtnDownNotify;
		public event DMouseEvents_MouseLBtnUpNotifyEventHandler MouseLBtnUpNotify;
		public event DMouseEvents_MouseMBtnDownNotifyEventHandler MouseMBtnDownNotify;
		public event DMouseEvents_MouseMBtnUpNotifyEventHandler MouseMBtnUpNotify;

		public void Press(int x, int y, bool middle = false)
		{
			buttons |= middle ? Middle : Left;
			view.doc.app.Raise(this, middle ? nameof(MouseMBtnDownNotify) : nameof(MouseLBtnDownNotify), x, y, buttons);
		}
		public void Release(int x, int y, bool middle = false)
		{
			buttons &= ~(middle ? Middle : Left);
			view.doc.app.Raise(this, middle ? nameof(MouseMBtnUpNotify) : nameof(MouseLBtnUpNotify), x, y, buttons);
		}
		public void Move(int x, int y) => view.doc.app.Raise(this, nameof(MouseMoveNotify), x, y, buttons);
		/// <summary>A wheel turn arrives as a move whose wParam holds the wheel delta in its high word.</summary>
		public void Wheel(int x, int y, int delta) => view.doc.app.Raise(this, nameof(MouseMoveNotify), x, y, delta << 16);
	}

	public class ModelViewManager
	{
		/// <summary>Host helper: the section view the host shows, or null.</summary>
		public SectionViewData SectionView { get; set; }
		public dynamic CreateManipulator(int type, object handler) =>
			type == (int)swManipulatorType_e.swDragArrowManipulator ? new Manipulator((ISwManipulatorHandler2)handler) : null;
		public dynamic GetSectionViewData(string SectionViewName) => SectionView;
	}

	public class SectionViewData
	{
		readonly MathPoint point;
		readonly MathVector normal;
		public SectionViewData(MathPoint point, MathVector normal) { this.point = point; this.normal = normal; }
		public bool GetFirstPlaneParameters(out MathPoint Point, out MathVector Normal) { Point = point; Normal = normal; return true; }
	}

	public class Manipulator
	{
		public readonly ISwManipulatorHandler2 Handler;
		readonly DragArrowManipulator arrow;
		internal Manipulator(ISwManipulatorHandler2 handler) { Handler = handler; arrow = new DragArrowManipulator(this); }
		public bool Visible { get; set; }
		public object GetSpecificManipulator() => arrow;
		public bool Show(object ModelDoc) => true;
		public void Remove() { }
	}

	public class DragArrowManipulator
	{
		readonly Manipulator owner;
		internal DragArrowManipulator(Manipulator owner) { this.owner = owner; }
		public MathPoint Origin { get; set; }
		public MathVector Direction { get; set; }
		public double Length { get; set; }
		public bool ShowRuler { get; set; }
		public bool Update() => Origin != null && Direction != null;
		/// <summary>Host action: drag the arrow to a new length (OnUpdateDrag with the tip, then OnEndDrag).</summary>
		public void Drag(double length)
		{
			Length = length;
			owner.Handler.OnUpdateDrag(owner, 0, Origin.AddVector(Direction.Scale(length)));
			owner.Handler.OnEndDrag(owner, 0);
		}
	}

	public class PlaneManipulator
	{
		public MathPoint Origin { get; internal set; }
		public MathVector Normal { get; internal set; }
		public double Width { get; internal set; }
		public double Height { get; internal set; }
		public double Distance { get; internal set; }
	}
}
