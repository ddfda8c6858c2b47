// Part of the CAD host stand-in: interfaces the add-in implements, its attribute and the bitmap helper.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace SolidWorks.Interop.swpublished
{
	public interface ISwAddin
	{
		bool ConnectToSW(object ThisSW, int Cookie);
		bool DisconnectFromSW();
	}

	public interface ISwComFeature
	{
		object Edit(object app, object modelDoc, object feature);
		object Regenerate(object app, object modelDoc, object feature);
		object Security(object app, object modelDoc, object feature);
	}

	public interface ISwManipulatorHandler2
	{
		bool OnDelete(object pManipulator);
		void OnDirectionFlipped(object pManipulator);
		bool OnDoubleValueChanged(object pManipulator, int handleIndex, ref double Value);
		void OnEndNoDrag(object pManipulator, int handleIndex);
		void OnEndDrag(object pManipulator, int handleIndex);
		void OnHandleRmbSelected(object pManipulator, int handleIndex);
		void OnHandleSelected(object pManipulator, int handleIndex);
		void OnItemSetFocus(object pManipulator, int Id);
		bool OnHandleLmbSelected(object pManipulator);
		bool OnStringValueChanged(object pManipulator, int handleIndex, ref string Value);
		void OnUpdateDrag(object pManipulator, int handleIndex, object newPosMathPt);
	}

	/// <summary>
	/// This stub declares only OnClose and AfterClose, while the SolidWorks interface of this name
	/// also declares the page's other callbacks, such as button, checkbox, selection and text
	/// events, which an implementer must supply there.
	/// </summary>
	public interface IPropertyManagerPage2Handler9
	{
		void OnClose(int reason);
		void AfterClose();
	}
}

namespace SolidWorksTools
{
	[AttributeUsage(AttributeTargets.Class)]
	public class SwAddinAttribute : Attribute
	{
		public string Description { get; set; }
		public string Title { get; set; }
		public bool LoadAtStartup { get; set; }
	}
}

namespace SolidWorksTools.File
{
	/// <summary>Writes embedded bitmaps to temporary files; Dispose deletes the files it wrote.</summary>
	public class BitmapHandler : IDisposable
	{
		readonly List<string> files = new List<string>();

		public string CreateFileFromResourceBitmap(string name, Assembly asm)
		{
			using (Stream s = asm.GetManifestResourceStream(name))
			{
				if (s == null)
					return null;
				string path = Path.Combine(Path.GetTempPath(), "CadHost-" + Guid.NewGuid().ToString("N") + "-" + name);
				using (FileStream f = System.IO.File.Create(path))
					s.CopyTo(f);
				files.Add(path);
				return path;
			}
		}

		public void Dispose()
		{
			foreach (string f in files)
				try { System.IO.File.Delete(f); } catch (IOException) { }
			files.Clear();
		}
	}
}
