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
		private Type editorType;
		private string[] relatedRoles;
		private string[] customProperties;
		private AppearancePropFlags supportedProperties;
		private bool usesScrollbars;
		private bool usesToolTips;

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
		public Type EditorType { get { return this.editorType; } set { this.editorType = value; } }

		/// <summary>The names of the roles the component uses, its main role first.</summary>
		public string[] RelatedRoles { get { return this.relatedRoles; } set { this.relatedRoles = value; } }

		/// <summary>The non-appearance role properties the component reads.</summary>
		public string[] CustomProperties { get { return this.customProperties; } set { this.customProperties = value; } }

		/// <summary>The appearance properties the component draws.</summary>
		public AppearancePropFlags SupportedProperties { get { return this.supportedProperties; } set { this.supportedProperties = value; } }

		public bool UsesScrollbars { get { return this.usesScrollbars; } set { this.usesScrollbars = value; } }

		public bool UsesToolTips { get { return this.usesToolTips; } set { this.usesToolTips = value; } }
	}

	#endregion // ComponentRoleDefinition
}
