using System;

namespace Infragistics.Win.AppStyling.Definitions
{
	#region AssemblyStyleInfo

	/// <summary>
	/// Describes the roles and components that an assembly offers to a style library.
	/// </summary>
	public abstract class AssemblyStyleInfo
	{
		/// <summary>The role definitions of the assembly.</summary>
		public abstract UIRoleDefinition[] GetRoles( );

		/// <summary>The component definitions of the assembly.</summary>
		public abstract ComponentRoleDefinition[] GetComponents( );
	}

	#endregion // AssemblyStyleInfo

	#region UIRoleDefinition

	/// <summary>
	/// A role that a style library can give appearances to.
	/// </summary>
	public class UIRoleDefinition
	{
		private string name;

		public UIRoleDefinition( string name )
		{
			this.name = name;
		}

		/// <summary>The role's name, as the style library names it.</summary>
		public string Name { get { return this.name; } }
	}

	#endregion // UIRoleDefinition

	#region ComponentRoleDefinition

	/// <summary>
	/// A component that a style library can style: its name, its class and what its roles use.
	/// </summary>
	public class ComponentRoleDefinition
	{
		private string name;
		private string typeName;

		/// <summary>
		/// typeName is the full name of the component's class.
		/// </summary>
		public ComponentRoleDefinition( string name, string typeName )
		{
			this.name = name;
			this.typeName = typeName;
		}

		public string Name { get { return this.name; } }

		public string TypeName { get { return this.typeName; } }

		/// <summary>The embeddable editor the component uses; null when none.</summary>
		public Type EditorType { get; set; }

		/// <summary>The names of the roles the component uses, its main role first.</summary>
		public string[] RelatedRoles { get; set; }

		/// <summary>The non-appearance role properties the component reads.</summary>
		public string[] CustomProperties { get; set; }

		/// <summary>The appearance properties the component draws.</summary>
		public AppearancePropFlags SupportedProperties { get; set; }

		public bool UsesScrollbars { get; set; }

		public bool UsesToolTips { get; set; }
	}

	#endregion // ComponentRoleDefinition
}
