/*
 * Compares the editor renderer control with the track bar whose editor and owner it borrows. It
 * checks the drawing pixel by pixel, that the renderer takes its font from the owner, and the
 * extended renderer's reply to a message sent straight to its WndProc.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win;
using Xunit;

public class RendererTests
{
	[Fact]
	public void Renderer_DrawsTheTrackBarsEditorAsTheTrackBarDoes( )
	{
		using ( Form form = new Form( ) )
		using ( EmbeddableEditorRendererControl renderer = new EmbeddableEditorRendererControl( ) )
		{
			TrackBarTests.Bar bar = TrackBarTests.ShowBar( form );
			bar.Value = 5;
			// The renderer gets the bar's own editor, owner and size, so the two drawings should
			// match pixel for pixel.
			renderer.Initialize( bar.Editor, bar.OwnerInfo, null );
			renderer.Size = bar.Size;
			form.Controls.Add( renderer );

			using ( Bitmap expected = TrackBarTests.Draw( bar ) )
			using ( Bitmap actual = TrackBarTests.Draw( renderer ) )
			{
				// The highlight-coloured columns that ColumnsOf reports for the rendered image are
				// checked first, 94 through 104, then every pixel is compared.
				Assert.Equal( new[] { 94, 95, 96, 97, 98, 99, 100, 101, 102, 103, 104 }, TrackBarTests.ColumnsOf( actual, 4, SystemColors.Highlight ) );
				for ( int x = 0; x < bar.Width; x++ )
					for ( int y = 0; y < bar.Height; y++ )
						Assert.Equal( expected.GetPixel( x, y ), actual.GetPixel( x, y ) );
			}
		}
	}

	[Fact]
	public void Renderer_KeepsTheOwnersFont( )
	{
		using ( TrackBarTests.Bar bar = new TrackBarTests.Bar { Font = new Font( FontFamily.GenericSerif, 14 ) } )
		using ( EmbeddableEditorRendererControl renderer = new EmbeddableEditorRendererControl( ) )
		{
			renderer.Initialize( bar.Editor, bar.OwnerInfo, null );
			// A font set afterwards does not stick; the renderer still reports the owner's font.
			renderer.Font = new Font( FontFamily.GenericMonospace, 6 );
			Assert.Equal( bar.Font, renderer.Font );
		}
	}

	[Fact]
	public void RendererEx_AnswersHitTestsAsTransparent( )
	{
		using ( EmbeddableEditorRendererControlEx renderer = new EmbeddableEditorRendererControlEx( ) )
		{
			MethodInfo wndProc = typeof( EmbeddableEditorRendererControlEx ).GetMethod( "WndProc", BindingFlags.NonPublic | BindingFlags.Instance );
			// WndProc is protected, so the message is sent by reflection. It takes its Message by
			// reference, so the Result the control writes is read back from args[0].
			object[] args = { Message.Create( renderer.Handle, 0x84, IntPtr.Zero, IntPtr.Zero ) };
			wndProc.Invoke( renderer, args );
			Assert.Equal( new IntPtr( -1 ), ( (Message)args[0] ).Result );
		}
	}
}
