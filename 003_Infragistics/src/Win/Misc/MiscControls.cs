using Infragistics.Win.AppStyling;
using Infragistics.Win.Misc;

namespace Infragistics.Win.Misc
{
	#region UltraControlBase

	/// <summary>
	/// The base of the Misc controls: draws its back colour and a solid border, taking the
	/// colours of its main role as last resolved, then its own BackColor.
	/// </summary>
	public abstract class UltraControlBase : Infragistics.Win.UltraControlBase
	{
		private MiscControlUIElement element;
		private AppearanceData appStyle;
		private bool appStyleResolved;

		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				if ( null == this.element )
					this.element = new MiscControlUIElement( this );

				return this.element;
			}
		}

		/// <summary>
		/// Resolves the main role's Normal appearance from the loaded style library again and
		/// repaints.
		/// </summary>
		protected void ResolveAppStyle( )
		{
			this.ResolveRoleAppearance( );
			this.Invalidate( );
		}

		private void ResolveRoleAppearance( )
		{
			AppearanceData data = new AppearanceData( );
			AppearancePropFlags flags = AppearancePropFlags.AllRender;
			UIRole role = null != this.ComponentRole ? this.ComponentRole.MainRole : null;
			if ( null != role )
				role.ResolveAppearance( ref data, ref flags, RoleState.Normal );

			this.appStyle = data;
			this.appStyleResolved = true;
		}

		private class MiscControlUIElement : ControlUIElementBase
		{
			private UltraControlBase owner;

			internal MiscControlUIElement( UltraControlBase owner ) : base( owner, owner, true )
			{
				this.owner = owner;
			}

			public override UIElementBorderStyle BorderStyle { get { return UIElementBorderStyle.Solid; } }

			protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
			{
				if ( !this.owner.appStyleResolved )
					this.owner.ResolveRoleAppearance( );

				AppearanceData style = this.owner.appStyle;
				AppearanceData.Merge( ref appearance, ref requestedProps, ref style );
				base.InitAppearance( ref appearance, ref requestedProps );
			}
		}
	}

	#endregion // UltraControlBase

	#region ControlBase

	/// <summary>A Misc control styled by the UltraLabel role.</summary>
	public class ControlBase : UltraControlBase
	{
		protected override ComponentRole CreateComponentRole( )
		{
			return new MiscControlRole( this, StyleUtils.ComponentType.UltraLabel );
		}

		internal void OnAppStyleChanged( )
		{
			this.ResolveAppStyle( );
		}
	}

	#endregion // ControlBase

	#region UltraGroupBox

	/// <summary>A group box styled by the UltraGroupBox role.</summary>
	public class UltraGroupBox : UltraControlBase
	{
		protected override ComponentRole CreateComponentRole( )
		{
			return new MiscControlRole( this, StyleUtils.ComponentType.UltraGroupBox );
		}

		internal void OnAppStyleChanged( )
		{
			this.ResolveAppStyle( );
		}
	}

	#endregion // UltraGroupBox
}

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>A link label styled by the UltraFormattedLinkLabel role.</summary>
	public class UltraFormattedLinkLabel : Infragistics.Win.Misc.UltraControlBase
	{
		protected override ComponentRole CreateComponentRole( )
		{
			return new MiscControlRole( this, StyleUtils.ComponentType.UltraFormattedLinkLabel );
		}

		internal void OnAppStyleChanged( )
		{
			this.ResolveAppStyle( );
		}
	}
}

namespace Infragistics.Win.Printing
{
	/// <summary>A print preview styled by the UltraPrintPreviewControl role.</summary>
	public class UltraPrintPreviewControlBase : Infragistics.Win.Misc.UltraControlBase
	{
		protected override ComponentRole CreateComponentRole( )
		{
			return new MiscControlRole( this, StyleUtils.ComponentType.UltraPrintPreviewControl );
		}

		internal void OnAppStyleChanged( )
		{
			this.ResolveAppStyle( );
		}
	}
}
