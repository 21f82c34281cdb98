// Stand-in for the SmartView HMI runtime: only what the screen logic calls.
// Tags keep their values in memory, service clients write a console line,
// and a screen's objects come from its view file in Source/Screens.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Graphics.Objects;
using Graphics.Objects.ScriptObjects;
using Kernel.Logic;
using Kernel.Tag;
using PHIFunctionLibrary.Libs;

namespace Kernel.Logic
{
	public interface ILogicalUnit
	{
	}
}

namespace Kernel.Tag
{
	public interface ITagProperty
	{
	}

	public static class ScreenTagItem
	{
		public static object NormalizeRuntimeCall(string call)
		{
			return call;
		}
	}
}

namespace Kernel.AppClient
{
	public static class RunServiceClientHelper
	{
		public static void RunServiceClient(string name)
		{
			Console.WriteLine("Service client " + name + " started.");
		}
	}
}

namespace PHIFunctionLibrary.Libs
{
	public static class SVGraphics
	{
		internal static IGWindow m_oWindow;

		public static void Close()
		{
			m_oWindow.Close();
		}
	}
}

namespace Graphics.Logic
{
	public delegate void ScreenTagChangingHandler(string screenTag);
	public delegate void ScreenTagChangedHandler(string screenTag);

	public interface IDocumentLogic
	{
		IGDocumentWrapper Document { set; }
		void setScreenTag(string varName, ScriptTagWrapper tag);
		void RegisterOnScreenTagChanged(ScreenTagChangedHandler handler);
	}
}

namespace Graphics.Objects
{
	public interface IGWindow
	{
		double Width { get; set; }
		double Height { get; set; }
		double Left { get; set; }
		double Top { get; set; }
		string Title { get; set; }
		void Maximize();
		void Minimize();
		void Restore();
		void Close();
		void Print(string title);
	}

	public interface ITextBox
	{
		string Text { get; set; }
	}

	public interface IButton
	{
	}

	public class GWindow : IGWindow
	{
		public bool IsOpen = true;
		public double Width { get; set; }
		public double Height { get; set; }
		public double Left { get; set; }
		public double Top { get; set; }
		public string Title { get; set; }
		public void Maximize() { }
		public void Minimize() { }
		public void Restore() { }
		public void Close() { IsOpen = false; }
		public void Print(string title) { }
	}

	public class GTextBox : ITextBox
	{
		public string Text { get; set; }
	}

	public class GButton : IButton, ILogicalUnit
	{
	}
}

namespace Graphics.Objects.ScriptObjects
{
	public interface IGDocumentWrapper
	{
		IGWindow getWindow();
		object getScriptGraphicObjectByName(string name);
	}

	public class GDocument : IGDocumentWrapper, ILogicalUnit
	{
		public readonly GWindow Window = new GWindow();
		private Dictionary<string, object> m_objects = new Dictionary<string, object>();

		public GDocument(string screen)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Source", "Screens", screen + ".xml");
			foreach (XElement e in XElement.Load(file).Elements())
				m_objects[(string)e.Attribute("Name")] = e.Name == "TextBox" ? new GTextBox() : new GButton();
			SVGraphics.m_oWindow = Window;
		}
		public IGWindow getWindow() { return Window; }
		public object getScriptGraphicObjectByName(string name)
		{
			object o;
			m_objects.TryGetValue(name, out o);
			return o;
		}
	}

	public class ScriptTagWrapper : ITagProperty
	{
		public static readonly ScriptTagWrapper Default = new ScriptTagWrapper(null, 0);
		public readonly string _Name;
		public double Value;
		private ITagProperty[] m_properties;

		public ScriptTagWrapper(string name, double value)
		{
			_Name = name;
			Value = value;
			// a bound tag's property 0 is its value; Default has none
			m_properties = name == null ? new ITagProperty[0] : new ITagProperty[] { this };
		}
		public ITagProperty GetSubscribedProperty(int index)
		{
			return m_properties[index];
		}
	}
}
