using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Xml;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// The application's style library. Load reads a file such as
	/// <code>
	/// &lt;styleLibrary resolutionOrder="ControlThenStyle"&gt;
	///   &lt;role name="UltraGroupBox" buttonStyle="Flat"&gt;
	///     &lt;state name="Normal" backColor="Navy" borderColor="#FF0000" /&gt;
	///   &lt;/role&gt;
	/// &lt;/styleLibrary&gt;
	/// </code>
	/// where each state attribute names an appearance property. Loading or resetting tells
	/// every live component role.
	/// </summary>
	public static class StyleManager
	{
		private static Dictionary<string, UIRole> roles;
		private static ResolutionOrderInfo resolutionOrder = new ResolutionOrderInfo( false, true, false );
		private static List<WeakReference> componentRoles = new List<WeakReference>( );

		#region Load / Reset

		/// <summary>
		/// Reads the style library from the file; it replaces the loaded one.
		/// </summary>
		public static void Load( string fileName )
		{
			XmlDocument doc = new XmlDocument( );
			doc.Load( fileName );

			XmlElement root = doc.DocumentElement;
			ResolutionOrderInfo order = ParseResolutionOrder( root.GetAttribute( "resolutionOrder" ) );
			Dictionary<string, UIRole> library = new Dictionary<string, UIRole>( StringComparer.Ordinal );

			foreach ( XmlElement roleNode in root.SelectNodes( "role" ) )
			{
				Dictionary<RoleState, AppearanceData> states = new Dictionary<RoleState, AppearanceData>( );
				foreach ( XmlElement stateNode in roleNode.SelectNodes( "state" ) )
					states[(RoleState)Enum.Parse( typeof( RoleState ), stateNode.GetAttribute( "name" ) )] = ReadAppearance( stateNode );

				string name = roleNode.GetAttribute( "name" );
				string buttonStyle = roleNode.GetAttribute( "buttonStyle" );
				library[name] = new UIRole( buttonStyle.Length == 0 ? UIElementButtonStyle.Default : (UIElementButtonStyle)Enum.Parse( typeof( UIElementButtonStyle ), buttonStyle ), states );
			}

			roles = library;
			resolutionOrder = order;
			NotifyStyleChanged( );
		}

		/// <summary>
		/// Unloads the style library.
		/// </summary>
		public static void Reset( )
		{
			roles = null;
			resolutionOrder = new ResolutionOrderInfo( false, true, false );
			NotifyStyleChanged( );
		}

		private static ResolutionOrderInfo ParseResolutionOrder( string value )
		{
			switch ( value )
			{
				case "":
				case "ControlThenStyle": return new ResolutionOrderInfo( false, true, true );
				case "StyleThenControl": return new ResolutionOrderInfo( true, true, false );
				case "StyleOnly": return new ResolutionOrderInfo( true, false, false );
				case "ControlOnly": return new ResolutionOrderInfo( false, true, false );
			}

			throw new FormatException( "Unknown resolution order: " + value );
		}

		private static AppearanceData ReadAppearance( XmlElement stateNode )
		{
			object data = new AppearanceData( );
			foreach ( XmlAttribute attr in stateNode.Attributes )
			{
				if ( attr.Name == "name" )
					continue;

				PropertyInfo prop = typeof( AppearanceData ).GetProperty( attr.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase );
				if ( null == prop || !( prop.PropertyType == typeof( Color ) || prop.PropertyType.IsEnum ) )
					throw new FormatException( "Unknown appearance property: " + attr.Name );

				prop.SetValue( data, prop.PropertyType == typeof( Color ) ? ColorTranslator.FromHtml( attr.Value ) : Enum.Parse( prop.PropertyType, attr.Value ) );
			}

			return (AppearanceData)data;
		}

		#endregion // Load / Reset

		#region Lookup

		/// <summary>The resolution order of the loaded library; the control's own only, when none.</summary>
		internal static ResolutionOrderInfo ResolutionOrder { get { return resolutionOrder; } }

		/// <summary>The named role; null when no library is loaded or it lacks the role.</summary>
		internal static UIRole GetRole( string name )
		{
			UIRole role;
			return null != roles && roles.TryGetValue( name, out role ) ? role : null;
		}

		#endregion // Lookup

		#region Component roles

		internal static void Register( ComponentRole role )
		{
			componentRoles.RemoveAll( delegate( WeakReference r ) { return !r.IsAlive; } );
			componentRoles.Add( new WeakReference( role ) );
		}

		private static void NotifyStyleChanged( )
		{
			foreach ( WeakReference r in componentRoles.ToArray( ) )
			{
				ComponentRole role = r.Target as ComponentRole;
				if ( null != role )
					role.NotifyStyleChanged( );
			}
		}

		#endregion // Component roles
	}
}
