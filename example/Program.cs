// Does the SmartView runtime's part for the ScrSetValueMulti popup: opens it,
// binds its screen tags and calls its handlers by name, as lines of input press
// buttons or type into TextBox1.
using System;
using System.Reflection;
using Graphics.Logic;
using Graphics.Objects;
using Graphics.Objects.ScriptObjects;
using Kernel.Logic;
using SmartView.CustomLogic;

class Program
{
	/// <summary>
	/// The document is set before the tags are bound, and both happen before Startup and OnOpen, as
	/// in the tests' setup. args[0] gives the starting value and args[1] the mult, so a missing
	/// argument throws IndexOutOfRangeException and a non-number throws FormatException.
	/// </summary>
	static void Main(string[] args)
	{
		GDocument document = new GDocument("ScrSetValueMulti");
		IDocumentLogic logic = new ScrSetValueMulti();
		logic.Document = document;
		logic.RegisterOnScreenTagChanged(screenTag => Console.WriteLine("Screen tag " + screenTag + " bound"));
		ScriptTagWrapper value = new ScriptTagWrapper("Plant/Line1/Setpoint", double.Parse(args[0]));
		logic.setScreenTag("value", value);
		logic.setScreenTag("mult", new ScriptTagWrapper("Plant/Line1/Scale", double.Parse(args[1])));
		Call(logic, "Startup", document);
		Call(logic, "OnOpen", document);
		ITextBox textBox = (ITextBox)document.getScriptGraphicObjectByName("TextBox1");
		Console.WriteLine("TextBox1: " + textBox.Text);
		string line;
		// The loop stops when a handler closes the popup, since SVGraphics.Close reaches this
		// document's window, or when input ends.
		while (document.Window.IsOpen && (line = Console.ReadLine()) != null)
		{
			object o = document.getScriptGraphicObjectByName(line);
			// A line naming a button, such as Button2, calls Button2_MouseUp; any other line, even
			// another object's name, becomes TextBox1's text.
			if (o is IButton)
				Call(logic, line + "_MouseUp", (ILogicalUnit)o);
			else
				textBox.Text = line;
			Console.WriteLine("TextBox1: " + textBox.Text + ", value: " + value.Value);
		}
		Console.WriteLine(document.Window.IsOpen ? "Input ended" : "Popup closed");
		Console.WriteLine("value: " + value.Value);
	}

	static void Call(IDocumentLogic logic, string handler, ILogicalUnit sender)
	{
		try
		{
			// Reflection wraps errors thrown inside a handler, so only the inner message is
			// printed and input goes on.
			logic.GetType().GetMethod(handler).Invoke(logic, new object[] { sender });
		}
		catch (TargetInvocationException e)
		{
			Console.WriteLine("Script error in " + handler + ": " + e.InnerException.Message);
		}
	}
}
