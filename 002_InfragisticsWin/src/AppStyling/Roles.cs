using System;
using System.Collections.Generic;

namespace Infragistics.Win.AppStyling
{
	#region RoleState

	/// <summary>
	/// The state of an element that a role's appearance is given for.
	/// </summary>
	public enum RoleState { Normal, HotTracked, Pressed, Disabled }

	#endregion // RoleState

	#region ResolutionOrderInfo

	/// <summary>
	/// Where the style library comes in when a control resolves a value: before its own
	/// settings, after them, or both ways off.
	/// </summary>
	public struct ResolutionOrderInfo
	{
		internal ResolutionOrderInfo( bool styleBefore, bool controlInfo, bool styleAfter )
		{
			this.UseStyleBefore = styleBefore;
			this.UseControlInfo = controlInfo;
			this.UseStyleAfter = styleAfter;
		}

		public bool UseStyleBefore { get; private set; }

		public bool UseControlInfo { get; private set; }

		public bool UseStyleAfter { get; private set; }
	}

	#endregion // ResolutionOrderInfo

	#region UIRole

	/// <summary>
	/// A role of the loaded style library: its appearance for each state and its button style.
	/// </summary>
	public class UIRole
	{
		private string name;
		private UIElementButtonStyle buttonStyle;
		private Dictionary<RoleState, AppearanceData> appearances;

		internal UIRole( string name, UIElementButtonStyle buttonStyle, Dictionary<RoleState, AppearanceData> appearances )
		{
			this.name = name;
			this.buttonStyle = buttonStyle;
			this.appearances = appearances;
		}

		public string Name { get { return this.name; } }

		/// <summary>The role's button style; Default when the library sets none.</summary>
		public UIElementButtonStyle ButtonStyle { get { return this.buttonStyle; } }

		/// <summary>
		/// Fills the requested properties that the state's appearance sets, then those that the
		/// Normal appearance sets, and removes them from requestedProps.
		/// </summary>
		public void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, RoleState state )
		{
			this.Merge( ref appearance, ref requestedProps, state );

			if ( RoleState.Normal != state )
				this.Merge( ref appearance, ref requestedProps, RoleState.Normal );
		}

		private void Merge( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, RoleState state )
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

		/// <summary>The component's role name, also the name of its main role.</summary>
		public string Name { get { return this.name; } }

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
		private object[] propertiesCache;

		public UltraControlRole( UltraControlBase control, string name ) : base( control, name )
		{
		}

		/// <summary>
		/// The number of resolved property values the role caches; cleared on each style change.
		/// </summary>
		protected int PropertiesCacheCount
		{
			get { return null != this.propertiesCache ? this.propertiesCache.Length : 0; }
			set { this.propertiesCache = new object[value]; }
		}

		protected override void OnStyleChanged( )
		{
			base.OnStyleChanged( );

			if ( null != this.propertiesCache )
				Array.Clear( this.propertiesCache, 0, this.propertiesCache.Length );
		}
	}

	#endregion // UltraControlRole
}
