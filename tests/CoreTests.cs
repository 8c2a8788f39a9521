/*
 * Checks the editor renderer control against a minimal embeddable editor. The owner reports a host
 * control with a bold 12-point font, the editor creates or reuses an element, and the element
 * counts mouse-downs. The test checks that Initialize rejects a null editor or owner and that the
 * renderer copies the owner's font. It also checks that a click on the renderer produces an
 * element carrying the owner context, while the element's OnMouseDown is not reached.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Xunit;

public class CoreTests
{
	#region Test editor

	class Owner : EmbeddableEditorOwnerBase
	{
		/// <summary>
		/// A distinctive font, so the renderer's copy can be told apart from a default font.
		/// </summary>
		public Control Host = new Control { Font = new Font( FontFamily.GenericSansSerif, 12, FontStyle.Bold ) };
		public override Control GetControl( object ownerContext ) { return this.Host; }
	}

	class Element : EmbeddableUIElementBase
	{
		public int Downs;
		public Element( UIElement parent, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object context ) : base( parent, owner, editor, context ) { }
		protected override bool OnMouseDown( MouseEventArgs e ) { this.Downs++; return true; }
	}

	class Editor : EmbeddableEditorBase
	{
		public Element Last;
		public Editor( EmbeddableEditorOwnerBase owner ) : base( owner ) { }
		public override EmbeddableUIElementBase GetEmbeddableElement( UIElement parent, EmbeddableEditorOwnerBase owner, object ownerContext, bool showButtons, bool reserveButtonSpace, bool drawBorders, bool active, EmbeddableUIElementBase previousElement )
		{
			// Reuses the previous element when it is one of these, so Last holds the element most
			// recently handed out.
			return this.Last = previousElement as Element ?? new Element( parent, owner, this, ownerContext );
		}
		public override EmbeddableEditorBase Clone( EmbeddableEditorOwnerBase owner ) { return new Editor( owner ); }
		public override AccessibleObject CreateAccessibilityInstance( AccessibleObject parent, EmbeddableEditorOwnerBase owner, object ownerContext ) { return null; }
	}

	static void MouseDown( Control c, Point p )
	{
		// OnMouseDown is protected on Control, so it is called by reflection to simulate a left
		// click at p without a window message.
		typeof( Control ).GetMethod( "OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance )
			.Invoke( c, new object[] { new MouseEventArgs( MouseButtons.Left, 1, p.X, p.Y, 0 ) } );
	}

	#endregion // Test editor

	[Fact]
	public void Renderer_NeedsEditorAndOwner_KeepsACopyOfTheOwnersFont_AndDropsClicks()
	{
		Owner owner = new Owner( );
		Editor editor = new Editor( owner );
		using ( EmbeddableEditorRendererControl renderer = new EmbeddableEditorRendererControl( ) )
		{
			ArgumentNullException e = Assert.Throws<ArgumentNullException>( ( ) => renderer.Initialize( null, owner, null ) );
			// The expected parameter names come from resource strings rather than literals.
			Assert.Equal( SR.GetString( "LE_ArgumentNullException_168" ), e.ParamName );
			e = Assert.Throws<ArgumentNullException>( ( ) => renderer.Initialize( editor, null, null ) );
			Assert.Equal( SR.GetString( "LE_ArgumentNullException_67" ), e.ParamName );
			Assert.StartsWith( SR.GetString( "LE_ArgumentNullException_169" ), e.Message );

			// inside the owner's control its ambient font is already equal to the owner's, and
			// the copy is still taken as its own
			owner.Host.Controls.Add( renderer );
			// The renderer is placed in the host first, so its ambient font already equals the
			// owner's. NotSame then shows that Initialize still sets its own copy.
			renderer.Initialize( editor, owner, "context" );
			Assert.Equal( owner.Host.Font, renderer.Font );
			Assert.NotSame( owner.Host.Font, renderer.Font );

			renderer.Size = new Size( 60, 20 );
			MouseDown( renderer, new Point( 10, 10 ) );
			Assert.Equal( "context", editor.Last.OwnerContext );
			// The element was built with the context passed to Initialize, but Downs stays 0, so
			// the click never reached it.
			Assert.Equal( 0, editor.Last.Downs );
		}
	}
}
