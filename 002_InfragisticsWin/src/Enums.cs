using System;

namespace Infragistics.Win
{
	public enum HAlign { Default, Left, Center, Right }

	public enum VAlign { Default, Top, Middle, Bottom }

	public enum UIElementBorderStyle { Default, None, Solid, RaisedSoft }

	public enum UIElementButtonStyle { Default, Button, Flat, FlatBorderless }

	public enum AlphaBlendMode { Optimized }

	public enum ColorRenderMode { Color }

	public enum TextRenderingMode { Default, GDIPlus, GDI }

	/// <summary>
	/// Flags for DrawUtility.DrawString; UseGdi draws with GDI instead of GDI+.
	/// </summary>
	[Flags]
	public enum GdiDrawStringFlags { None = 0, UseGdi = 1 }

	public enum ToolTipDisplayStyle { Standard, BalloonTip, Office2007, WindowsVista }

	/// <summary>
	/// Card draws a raised border on a non-balloon tooltip.
	/// </summary>
	public enum ToolTipBorderStyle { Default, None, Card }

	/// <summary>
	/// Formatted text is not drawn by the tooltip itself.
	/// </summary>
	public enum ToolTipTextStyle { Default, Formatted }

	/// <summary>
	/// The appearance properties; also used as the property ids of appearance notifications.
	/// </summary>
	[Flags]
	public enum AppearancePropFlags
	{
		BackColor = 1,
		ForeColor = 2,
		BorderColor = 4,
		BorderColor3DBase = 8,
		Image = 16,
		ImageBackground = 32,
		ImageHAlign = 64,
		ImageVAlign = 128,
		TextHAlign = 256,
		TextVAlign = 512,
		Cursor = 1024,
		AllRender = 2047
	}

	public enum ConversionDirection { EditorToOwner, OwnerToEditor }
}
