using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Xunit;
using Appearance = Infragistics.Win.Appearance;

public class CoreTests
{
	#region Test editor

	class Owner : EmbeddableEditorOwnerBase
	{
		public Control Host = new Control { Font = new Font( FontFamily.GenericSansSerif, 12, FontStyle.Bold ) };
		public override Control GetControl( object ownerContext ) { return this.Host; }
	}

	class Element : EmbeddableUIElementBase
	{
		public int Downs;
		public Element( UIElement parent, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object context ) : base( parent, owner, editor, context ) { }
		protected override bool OnMouseDown( MouseEventArgs e ) { this.Downs++; return true; }
		protected override void DrawForeground( Graphics g, ref AppearanceData appearance ) { g.FillRectangle( Brushes.Red, this.Rect ); }
	}

	class Editor : EmbeddableEditorBase
	{
		public Element Last;
		public Editor( EmbeddableEditorOwnerBase owner ) : base( owner ) { }
		public override EmbeddableUIElementBase GetEmbeddableElement( UIElement parent, EmbeddableEditorOwnerBase owner, object ownerContext, bool showButtons, bool reserveButtonSpace, bool drawBorders, bool active, EmbeddableUIElementBase previousElement )
		{
			return this.Last = previousElement as Element ?? new Element( parent, owner, this, ownerContext );
		}
		public override EmbeddableEditorBase Clone( EmbeddableEditorOwnerBase owner ) { return new Editor( owner ); }
		public override AccessibleObject CreateAccessibilityInstance( AccessibleObject parent, EmbeddableEditorOwnerBase owner, object ownerContext ) { return null; }
	}

	class Root : ControlUIElementBase
	{
		public Root( Control c ) : base( c, c, true ) { }
		protected override void PositionChildElements( )
		{
			if ( this.ChildElements.Count == 0 )
				this.ChildElements.Add( new Element( this, null, null, null ) );
			this.ChildElements[0].Rect = this.Rect;
		}
	}

	class PlainControl : UltraControlBase
	{
		Root root;
		protected override ControlUIElementBase ControlUIElement { get { return this.root ?? ( this.root = new Root( this ) ); } }
		public UIElement Element { get { return this.ControlUIElement; } }
	}

	static void MouseDown( Control c, Point p )
	{
		typeof( Control ).GetMethod( "OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance )
			.Invoke( c, new object[] { new MouseEventArgs( MouseButtons.Left, 1, p.X, p.Y, 0 ) } );
	}

	#endregion // Test editor

	[Fact]
	public void Renderer_DrawsTheEditorsElementInItsClientArea_WithTheOwnersFont_AndDropsClicks()
	{
		Owner owner = new Owner( );
		Editor editor = new Editor( owner );
		using ( EmbeddableEditorRendererControl renderer = new EmbeddableEditorRendererControl( ) )
		{
			renderer.Initialize( editor, owner, "context" );
			renderer.Size = new Size( 60, 20 );
			using ( Bitmap b = new Bitmap( 60, 20 ) )
			{
				renderer.DrawToBitmap( b, new Rectangle( 0, 0, 60, 20 ) );
				Assert.Equal( Color.Red.ToArgb( ), b.GetPixel( 59, 19 ).ToArgb( ) );
			}

			Element element = editor.Last;
			Assert.Equal( new Rectangle( 0, 0, 60, 20 ), element.Rect );
			Assert.Equal( "context", element.OwnerContext );
			Assert.Equal( owner.Host.Font, renderer.Font );
			Assert.NotSame( owner.Host.Font, renderer.Font );

			renderer.Size = new Size( 80, 30 );
			Assert.Same( element, editor.Last );
			Assert.Equal( new Rectangle( 0, 0, 80, 30 ), element.Rect );

			MouseDown( renderer, new Point( 10, 10 ) );
			Assert.Equal( 0, element.Downs );
		}

		using ( PlainControl plain = new PlainControl { Size = new Size( 40, 40 ) } )
		{
			MouseDown( plain, new Point( 10, 10 ) );
			Assert.Equal( 1, ( (Element)plain.Element.GetDescendant( typeof( Element ) ) ).Downs );
		}
	}

	[Fact]
	public void RendererInitialize_RejectsAMissingEditorOrOwner()
	{
		Owner owner = new Owner( );
		using ( EmbeddableEditorRendererControl renderer = new EmbeddableEditorRendererControl( ) )
		{
			Assert.Equal( "editor", Assert.Throws<ArgumentNullException>( ( ) => renderer.Initialize( null, owner, null ) ).ParamName );
			Assert.Equal( "owner", Assert.Throws<ArgumentNullException>( ( ) => renderer.Initialize( new Editor( owner ), null, null ) ).ParamName );
		}
	}

	[Fact]
	public void MergeData_FillsOnlyTheStillRequestedProperties()
	{
		Appearance first = new Appearance { BackColor = Color.Red, ForeColor = Color.Blue };
		Appearance second = new Appearance { BackColor = Color.Green, BorderColor = Color.Black };
		AppearanceData data = new AppearanceData( );
		AppearancePropFlags flags = AppearancePropFlags.BackColor | AppearancePropFlags.BorderColor;

		first.MergeData( ref data, ref flags );
		Assert.Equal( AppearancePropFlags.BorderColor, flags );
		second.MergeData( ref data, ref flags );

		Assert.Equal( (AppearancePropFlags)0, flags );
		Assert.Equal( Color.Red, data.BackColor );
		Assert.Equal( Color.Black, data.BorderColor );
		Assert.False( data.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) );
	}

	[Fact]
	public void AppearanceHolder_PassesOnItsAppearancesChanges_UntilReset()
	{
		AppearanceHolder holder = new AppearanceHolder( );
		PropChangeInfo seen = null;
		holder.SubObjectPropChanged += p => seen = p;
		AppearanceBase app = holder.Appearance;

		app.BackColor = Color.Red;
		Assert.Same( holder.RootAppearance, seen.Source );
		Assert.Equal( AppearancePropFlags.BackColor, seen.PropId );
		Assert.True( holder.ShouldSerialize( ) );

		PropChangeInfo outer = new PropChangeInfo( this, AppearancePropFlags.AllRender, seen );
		Assert.Same( seen, outer.FindTrigger( null ) );
		Assert.Same( outer, outer.FindTrigger( this ) );

		holder.Reset( );
		seen = null;
		app.ForeColor = Color.Blue;
		Assert.Null( seen );
		Assert.False( holder.HasAppearance );
		Assert.False( holder.ShouldSerialize( ) );
	}
}
