using System;
using System.Collections.Generic;

namespace Infragistics.Win.AppStyling
{
	#region RoleState

	/// <summary>
	/// The state of an element that a role's appearance is given for.
	/// </summary>
	public enum RoleState { Normal }

	#endregion // RoleState

	#region ResolutionOrderInfo

	/// <summary>
	/// Where the style library comes in when a control resolves a value: before its own
	/// settings, after them, or both ways off.
	/// </summary>
	public struct ResolutionOrderInfo
	{
		private bool useStyleBefore;
		private bool useControlInfo;
		private bool useStyleAfter;

		internal ResolutionOrderInfo( bool styleBefore, bool controlInfo, bool styleAfter )
		{
			this.useStyleBefore = styleBefore;
			this.useControlInfo = controlInfo;
			this.useStyleAfter = styleAfter;
		}

		public bool UseStyleBefore { get { return this.useStyleBefore; } }

		public bool UseControlInfo { get { return this.useControlInfo; } }

		public bool UseStyleAfter { get { return this.useStyleAfter; } }
	}

	#endregion // ResolutionOrderInfo

	#region UIRole

	/// <summary>
	/// A role of the loaded style library: its appearance for each state and its button style.
	/// </summary>
	public class UIRole
	{
		private UIElementButtonStyle buttonStyle;
		private Dictionary<RoleState, AppearanceData> appearances;

		internal UIRole( UIElementButtonStyle buttonStyle, Dictionary<RoleState, AppearanceData> appearances )
		{
			this.buttonStyle = buttonStyle;
			this.appearances = appearances;
		}

		/// <summary>The role's button style; Default when the library sets none.</summary>
		public UIElementButtonStyle ButtonStyle { get { return this.buttonStyle; } }

		/// <summary>
		/// Fills the requested properties that the state's appearance sets and removes them from
		/// requestedProps.
		/// </summary>
		public void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, RoleState state )
		{
			AppearanceData source;
			if ( this.appearances.TryGetValue( state, out source ) )
				AppearanceData.Merge( ref appearance, ref requestedProps, ref source );
		}
	}

	#endregion // UIRole

	#region ComponentRole

	/// <summary>
	/// The link between a component and the style library: finds the component's roles in the
	/// loaded library and hears when the library is loaded or reset.
	/// </summary>
	public abstract class ComponentRole
	{
		private object component;
		private string name;
		private UIRole[] roles;

		protected ComponentRole( object component, string name )
		{
			this.component = component;
			this.name = name;
			StyleManager.Register( this );
		}

		public object Component { get { return this.component; } }

		/// <summary>
		/// The names of the roles the component uses, sorted ordinally for the lookup.
		/// </summary>
		protected virtual string[] GetRoleNames( )
		{
			return new string[] { this.name };
		}

		/// <summary>
		/// The named role of the loaded library; null when none is loaded, the library lacks it
		/// or the component does not use it.
		/// </summary>
		public UIRole GetRole( string roleName )
		{
			string[] names = this.GetRoleNames( );
			int index = Array.BinarySearch( names, roleName, StringComparer.Ordinal );
			if ( index < 0 )
				return null;

			if ( null == this.roles )
			{
				this.roles = new UIRole[names.Length];
				for ( int i = 0; i < names.Length; i++ )
					this.roles[i] = StyleManager.GetRole( names[i] );
			}

			return this.roles[index];
		}

		internal UIRole MainRole { get { return this.GetRole( this.name ); } }

		/// <summary>
		/// Invoked when a style library is loaded or reset; drops the roles looked up before.
		/// </summary>
		protected virtual void OnStyleChanged( )
		{
			this.roles = null;
		}

		internal void NotifyStyleChanged( )
		{
			this.OnStyleChanged( );
		}
	}

	#endregion // ComponentRole

	#region UltraControlRole

	/// <summary>
	/// The component role of a control.
	/// </summary>
	public class UltraControlRole : ComponentRole
	{
		private int propertiesCacheCount;

		public UltraControlRole( UltraControlBase control, string name ) : base( control, name )
		{
		}

		/// <summary>
		/// The number of resolved property values the role would cache.
		/// </summary>
		protected int PropertiesCacheCount
		{
			set { this.propertiesCacheCount = value; }
		}
	}

	#endregion // UltraControlRole
}
