using System;

namespace Infragistics.Shared
{
	/// <summary>
	/// Names a property page of a control and the caption of its tab.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=true)]
	public class UltraPropertyPageAttribute : Attribute
	{
		private string tabCaption;
		private string propertyPageTypeName;

		/// <summary>
		/// Creates the attribute for a property page type.
		/// </summary>
		public UltraPropertyPageAttribute( string tabCaption, Type ultraPropControlType )
			: this( tabCaption, ultraPropControlType.AssemblyQualifiedName )
		{
		}

		/// <summary>
		/// Creates the attribute for the assembly-qualified name of a property page type.
		/// </summary>
		public UltraPropertyPageAttribute( string tabCaption, string ultraPropControlType )
		{
			this.tabCaption = tabCaption;
			this.propertyPageTypeName = ultraPropControlType;
		}

		/// <summary>The caption of the property page's tab.</summary>
		public virtual string TabCaption
		{
			get { return this.tabCaption; }
		}
	}
}
