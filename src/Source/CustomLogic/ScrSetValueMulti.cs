/*
 * Shows the product of two bound screen tags in a text box when the screen opens, and on a button
 * press writes the entered number divided by the second tag back into the first tag, then closes.
 * The host sets Document to resolve the window and controls by name, and binds tags through
 * setScreenTag. Each tag replacement raises ScreenTagChanging before the swap and ScreenTagChanged
 * after it. getScreenTagValue turns an expression whose first segment names a screen tag into a
 * runtime call built from the last path part of the bound tag's name.
 */
using System;
using System.Linq;
using Kernel;
using Graphics;
using Graphics.Logic;
using Graphics.Objects;
using Graphics.Objects.ScriptObjects;
using Kernel.AppClient;
using Kernel.Logic;
using Kernel.Tag;
using PHIFunctionLibrary.Libs;

namespace SmartView.CustomLogic
{
	public class ScrSetValueMulti : IDocumentLogic  
	{
		
		#region user-generated code (public and private properties and methods)
		/// <summary>
		/// Both tags hold the default wrapper until the host binds real tags through setScreenTag.
		/// </summary>
		private  ScriptTagWrapper m_value = ScriptTagWrapper.Default;
		private  ScriptTagWrapper m_mult = ScriptTagWrapper.Default;
		#endregion
		
//VSASTART-----------------//
		private static IGWindow m_oWindow;
		private ITextBox m_TextBox1 = null;
		private IButton m_Button2 = null;
		private IButton m_Button8 = null;
		private IButton m_Button9 = null;
		/// <summary>
		/// Must be set before OnOpen or any button handler runs, because those read TextBox1, which
		/// stays null until this setter assigns it.
		/// </summary>
		public IGDocumentWrapper Document { set { 
			m_oWindow = value.getWindow(); 
			m_TextBox1 = (ITextBox)value.getScriptGraphicObjectByName("TextBox1");
			m_Button2 = (IButton)value.getScriptGraphicObjectByName("Button2");
			m_Button8 = (IButton)value.getScriptGraphicObjectByName("Button8");
			m_Button9 = (IButton)value.getScriptGraphicObjectByName("Button9");
		} }
		private static IGWindow Window{ get{ return m_oWindow; } }
		private static double Width{ get{ return m_oWindow.Width; } set{ m_oWindow.Width = value; } }
		private static double Height{ get{ return m_oWindow.Height; } set{ m_oWindow.Height = value; } }
		private static double Left{ get{ return m_oWindow.Left; } set{ m_oWindow.Left = value; } }
		private static double Top{ get{ return m_oWindow.Top; } set{ m_oWindow.Top = value; } }
		private static string Title{ get{ return m_oWindow.Title; } set{ m_oWindow.Title = value; } }
		private static void Maximize() { m_oWindow.Maximize(); }
		private static void Minimize() { m_oWindow.Minimize(); }
		private static void Restore() { m_oWindow.Restore(); }
		private static void Close() { m_oWindow.Close(); }
		private static void Print(string title) { m_oWindow.Print(title); }
		private ITextBox TextBox1 { get { return m_TextBox1; } }
		private IButton Button2 { get { return m_Button2; } }
		private IButton Button8 { get { return m_Button8; } }
		private IButton Button9 { get { return m_Button9; } }
		private ScriptTagWrapper value
		{
			set
			{
				// Replacement is detected by _Name only, so assigning a different wrapper with the
				// same name keeps the old one and raises no events.
				if(m_value._Name != value._Name)
				{
					OnScreenTagChanging("value");
					m_value = value;
					OnScreenTagChanged("value");
				}
			}
			get { return m_value; }
		}
		private ScriptTagWrapper mult
		{
			set
			{
				if(m_mult._Name != value._Name)
				{
					OnScreenTagChanging("mult");
					m_mult = value;
					OnScreenTagChanged("mult");
				}
			}
			get { return m_mult; }
		}
		public void setScreenTag(string varName, ScriptTagWrapper tag)
		{
			// Matching is case-insensitive through ToUpper, and names other than value and mult
			// are ignored without error.
			switch(varName.ToUpper())
			{
			case "VALUE":
				value = tag;
				return;
			case "MULT":
				mult = tag;
				return;
			}
		}
		public ScriptTagWrapper getScreenTag(string varName)
		{
			switch(varName.ToUpper())
			{
			case "VALUE":
				return value;
			case "MULT":
				return mult;
			}
			return null;
		}
		/// <summary>
		/// Example: with value bound to a tag named "Area/Pump1", the expression "#value.Quality"
		/// splits into "#value" and "Quality", drops the '#', takes "Pump1" after the last '/', and
		/// passes "Pump1.Quality" on. Any exception, such as an unknown tag name making
		/// getScreenTag return null, yields null.
		/// </summary>
		public object getScreenTagValue(string screenTagExpr)
		{
			string stag;
			try
			{
				string[] ss = {screenTagExpr};
				if(screenTagExpr.Contains('.'))
					ss = screenTagExpr.Split('.');
				stag = getScreenTag(ss[0].Replace("#",""))._Name;
				string[] sss = stag.Split('/');
				stag = sss.Last();
				if(ss.Length > 1)
					for(int j = 1; j < ss.Length; j++ )
						stag += "." + ss[j];
				return ScreenTagItem.NormalizeRuntimeCall(stag);
			}
			catch { }
			return null;
		}
		public event ScreenTagChangingHandler ScreenTagChanging;
		public void RegisterOnScreenTagChanging(ScreenTagChangingHandler handler)
		{
			if (ScreenTagChanging == null) // if publisher cleared all the handlers
				ScreenTagChanging += handler;
			else // the publisher still has some handler(s)
			{
				UnregisterOnScreenTagChanging(handler); // make sure we only register once
				ScreenTagChanging += handler;
			}
		}
		public void UnregisterOnScreenTagChanging(ScreenTagChangingHandler handler)
		{
			if (ScreenTagChanging != null)
				foreach (Delegate existingHandler in ScreenTagChanging.GetInvocationList())
					// avoid exception
					if (existingHandler.Method == handler.Method && existingHandler.Target == handler.Target)
						ScreenTagChanging -= (ScreenTagChangingHandler)existingHandler; // remove the handler
		}
		void OnScreenTagChanging(string screenTag)
		{
			if (ScreenTagChanging != null)
				ScreenTagChanging(screenTag);
		}
		public event ScreenTagChangedHandler ScreenTagChanged;
		public void RegisterOnScreenTagChanged(ScreenTagChangedHandler handler)
		{
			if (ScreenTagChanged == null) // if publisher cleared all the handlers
				ScreenTagChanged += handler;
			else // the publisher still has some handler(s)
			{
				UnregisterOnScreenTagChanged(handler); // make sure we only register once
				ScreenTagChanged += handler;
			}
		}
		public void UnregisterOnScreenTagChanged(ScreenTagChangedHandler handler)
		{
			if (ScreenTagChanged != null)
				foreach (Delegate existingHandler in ScreenTagChanged.GetInvocationList())
					// avoid exception
					if (existingHandler.Method == handler.Method && existingHandler.Target == handler.Target)
						ScreenTagChanged -= (ScreenTagChangedHandler)existingHandler; // remove the handler
		}
		void OnScreenTagChanged(string screenTag)
		{
			if (ScreenTagChanged != null)
				ScreenTagChanged(screenTag);
		}

		public void OnOpen(ILogicalUnit sender)
		{	
			
			// Example: value 4 and mult 2.5 put "10" in the text box, formatted with the current
			// culture.
			double d1= value.Value;
			double d2= mult.Value;
			TextBox1.Text = (d1*d2).ToString();

		}

		public ITagProperty[] GetTagsad02fd3c_bb2f_48e8_9c89_45df662f32d9()
		{
			return new ITagProperty[0];
		}
		public ITagProperty[] GetScreenTagsad02fd3c_bb2f_48e8_9c89_45df662f32d9()
		{
			// Slot 0 holds the first subscribed property of value and slot 1 that of mult. If the
			// first call throws, both slots stay null. If only the second throws, slot 1 stays
			// null.
			ITagProperty[] tarr = new ITagProperty[2];
			try
			{
			tarr[0] = value.GetSubscribedProperty(0);
			tarr[1] = mult.GetSubscribedProperty(0);
			} catch(Exception) {}
			return tarr;
		}
		public void Button2_MouseUp(ILogicalUnit sender)
		{
			double d1;
			// Non-numeric text returns without writing the tag or closing, so the screen stays
			// open.
			if(!double.TryParse(TextBox1.Text, out d1))
				return;
			// Inverts the OnOpen display: text "10" with mult 2.5 writes 4 to value. A zero mult
			// gives infinity or NaN rather than an exception.
			value.Value=d1/mult.Value;

	    	SVGraphics.Close();
		}

		public ITagProperty[] GetTagsad20d955_ba73_49d0_b967_5397299d203c()
		{
			return new ITagProperty[0];
		}
		public ITagProperty[] GetScreenTagsad20d955_ba73_49d0_b967_5397299d203c()
		{
			ITagProperty[] tarr = new ITagProperty[2];
			try
			{
			tarr[0] = value.GetSubscribedProperty(0);
			tarr[1] = mult.GetSubscribedProperty(0);
			} catch(Exception) {}
			return tarr;
		}
		public void Button8_MouseUp(ILogicalUnit sender)
		{
			// Clears only the text box and leaves both tags unchanged.
			TextBox1.Text="";
		}

		public void Button9_MouseUp(ILogicalUnit sender)
		{
	    	// Closes without writing any tag.
	    	SVGraphics.Close();
		}

		public void Startup(ILogicalUnit sender)
		{
				RunServiceClientHelper.RunServiceClient("Startup");
		}
	    #region user-generated code
//VSAEND-----------------//
	    #endregion
		#region user-generated code (methods and event handlers)
		private static bool IsRunningWeb = false;
		#endregion
	}
}
