/*
 * Checks ScrSetValueMulti against the stub runtime. xUnit builds a new instance for each test, so
 * each test gets a fresh document from the ScrSetValueMulti view file and a screen that is already
 * joined with value 12.5 and mult 4 and opened. Tests then call handlers directly with the
 * document's buttons. They check TextBox1, the tag values, whether the window is still open, and
 * console output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Graphics.Objects;
using Graphics.Objects.ScriptObjects;
using Kernel.Tag;
using SmartView.CustomLogic;
using Xunit;

public class ScrSetValueMultiTests
{
	private GDocument m_document = new GDocument("ScrSetValueMulti");
	private ScrSetValueMulti m_screen = new ScrSetValueMulti();
	private ScriptTagWrapper m_value = new ScriptTagWrapper("Plant/Line1/Setpoint", 12.5);
	private ScriptTagWrapper m_mult = new ScriptTagWrapper("Plant/Line1/Scale", 4);

	// joined as the runtime joins it: document, screen tags, then OnOpen
	public ScrSetValueMultiTests()
	{
		m_screen.Document = m_document;
		m_screen.setScreenTag("value", m_value);
		m_screen.setScreenTag("mult", m_mult);
		m_screen.OnOpen(m_document);
	}

	private ITextBox TextBox1 { get { return (ITextBox)m_document.getScriptGraphicObjectByName("TextBox1"); } }
	private GButton Button(string name) { return (GButton)m_document.getScriptGraphicObjectByName(name); }

	[Fact]
	public void BindingScreenTagsRaisesChangingThenChangedOnce()
	{
		// This screen is separate, so the constructor's bindings raise nothing into raised.
		ScrSetValueMulti screen = new ScrSetValueMulti();
		List<string> raised = new List<string>();
		screen.RegisterOnScreenTagChanging(t => raised.Add("changing " + t));
		Graphics.Logic.ScreenTagChangedHandler changed = t => raised.Add("changed " + t);
		screen.RegisterOnScreenTagChanged(changed);
		screen.RegisterOnScreenTagChanged(changed);
		// Names match case-insensitively. The changed handler, registered twice, runs once.
		// Rebinding value raises nothing and keeps m_value. After unregistering, only changing is
		// raised for mult.
		screen.setScreenTag("VaLuE", m_value);
		screen.setScreenTag("value", new ScriptTagWrapper("Plant/Line1/Setpoint", 1));
		screen.UnregisterOnScreenTagChanged(changed);
		screen.setScreenTag("MULT", m_mult);
		Assert.Equal(new[] { "changing value", "changed value", "changing mult" }, raised);
		Assert.Same(m_value, screen.getScreenTag("Value"));
		Assert.Same(m_mult, screen.getScreenTag("mult"));
		Assert.Null(screen.getScreenTag("other"));
	}

	[Fact]
	public void ScreenTagExpressionResolvesToTagName()
	{
		m_screen.setScreenTag("value", new ScriptTagWrapper("Plant/Line1/Speed", 0));
		// The expression takes the last segment of the bound tag's name, so Plant/Line1/Speed
		// gives Speed, and .Quality is kept; an unbound name gives null.
		Assert.Equal("Speed.Quality", m_screen.getScreenTagValue("#value.Quality"));
		Assert.Equal("Speed", m_screen.getScreenTagValue("value"));
		Assert.Null(m_screen.getScreenTagValue("#other.Quality"));
	}

	[Fact]
	public void HandlersNeedTheValueAndMultTags()
	{
		// Both handlers need property 0 of value and of mult, in that order, and no plain tags; an
		// unbound mult shows as null.
		ITagProperty[] expected = { m_value.GetSubscribedProperty(0), m_mult.GetSubscribedProperty(0) };
		Assert.Equal(expected, m_screen.GetScreenTagsad02fd3c_bb2f_48e8_9c89_45df662f32d9());
		Assert.Equal(expected, m_screen.GetScreenTagsad20d955_ba73_49d0_b967_5397299d203c());
		Assert.Empty(m_screen.GetTagsad02fd3c_bb2f_48e8_9c89_45df662f32d9());
		Assert.Empty(m_screen.GetTagsad20d955_ba73_49d0_b967_5397299d203c());
		ScrSetValueMulti screen = new ScrSetValueMulti();
		screen.setScreenTag("value", m_value);
		Assert.Equal(new[] { expected[0], null }, screen.GetScreenTagsad02fd3c_bb2f_48e8_9c89_45df662f32d9());
	}

	[Fact]
	public void OpenShowsValueTimesMult()
	{
		// 12.5 times mult 4.
		Assert.Equal("50", TextBox1.Text);
	}

	[Fact]
	public void OkWritesTextDividedByMultAndCloses()
	{
		TextBox1.Text = "20";
		// Ok: 20 divided by mult 4 writes 5 to value and closes the popup.
		m_screen.Button2_MouseUp(Button("Button2"));
		Assert.Equal(5, m_value.Value);
		Assert.False(m_document.Window.IsOpen);
	}

	[Fact]
	public void ClearEmptiesTextAndOkThenLeavesValueAndPopup()
	{
		m_screen.Button8_MouseUp(Button("Button8"));
		Assert.Equal("", TextBox1.Text);
		// With empty text, Ok writes nothing and the popup stays open.
		m_screen.Button2_MouseUp(Button("Button2"));
		Assert.Equal(12.5, m_value.Value);
		Assert.True(m_document.Window.IsOpen);
	}

	[Fact]
	public void CancelClosesAndKeepsValue()
	{
		TextBox1.Text = "20";
		m_screen.Button9_MouseUp(Button("Button9"));
		Assert.Equal(12.5, m_value.Value);
		Assert.False(m_document.Window.IsOpen);
	}

	[Fact]
	public void StartupStartsItsServiceClient()
	{
		StringWriter output = new StringWriter();
		// Redirects the process-wide console so Startup's one line can be compared.
		Console.SetOut(output);
		m_screen.Startup(m_document);
		Assert.Equal("Service client Startup started." + Environment.NewLine, output.ToString());
	}
}
