using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinEditors
{
	#region StyleUtils

	/// <summary>
	/// Style library lookups for the editor controls.
	/// </summary>
	internal static class StyleUtils
	{
		internal enum ComponentType { UltraTrackBar }

		/// <summary>The component's role name, also the name of its main role.</summary>
		internal static string GetComponentName( ComponentType componentType )
		{
			return componentType.ToString( );
		}

		/// <summary>The control's main role in the loaded style library; null when none is loaded.</summary>
		internal static UIRole GetMainRole( UltraControlBase control )
		{
			ComponentRole role = control.ComponentRole;
			return null != role ? role.MainRole : null;
		}

		/// <summary>Where the style library comes in, around the control's own settings.</summary>
		internal static ResolutionOrderInfo GetResolutionOrder( UltraControlBase control )
		{
			return StyleManager.ResolutionOrder;
		}

		/// <summary>
		/// The first of the role's and the control's button styles that is set, in the resolution
		/// order; defaultStyle when neither is.
		/// </summary>
		internal static UIElementButtonStyle GetResolvedButtonStyle( UltraControlBase control, UIRole role, UIElementButtonStyle style, UIElementButtonStyle defaultStyle )
		{
			ResolutionOrderInfo order = GetResolutionOrder( control );
			UIElementButtonStyle roleStyle = null != role ? role.ButtonStyle : UIElementButtonStyle.Default;

			if ( order.UseStyleBefore && UIElementButtonStyle.Default != roleStyle )
				return roleStyle;

			if ( order.UseControlInfo && UIElementButtonStyle.Default != style )
				return style;

			if ( order.UseStyleAfter && UIElementButtonStyle.Default != roleStyle )
				return roleStyle;

			return defaultStyle;
		}
	}

	#endregion // StyleUtils

	#region WinEditorsControlRole

	/// <summary>
	/// The component role of the editor controls; repaints its control when the style changes.
	/// </summary>
	public class WinEditorsControlRole : UltraControlRole
	{
		internal WinEditorsControlRole( UltraControlBase control, StyleUtils.ComponentType componentType )
			: base( control, StyleUtils.GetComponentName( componentType ) )
		{
		}

		protected override void OnStyleChanged( )
		{
			base.OnStyleChanged( );
			( (UltraControlBase)this.Component ).Invalidate( );
		}
	}

	#endregion // WinEditorsControlRole
}
