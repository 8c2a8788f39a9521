using System;

namespace Infragistics.Win.UltraWinChart
{
	/// <summary>
	/// Specifies how a property is written when its owner is persisted.
	/// </summary>
	public enum PersistenceMode
	{
		/// <summary>The property is written as an element nested inside its owner.</summary>
		InnerProperty
	}

	/// <summary>
	/// Specifies the <see cref="PersistenceMode"/> of a property.
	/// </summary>
	[AttributeUsage( AttributeTargets.Property )]
	public sealed class PersistenceModeAttribute : Attribute
	{
		/// <summary>
		/// Initializes a new instance with the specified <see cref="PersistenceMode"/>.
		/// </summary>
		public PersistenceModeAttribute( PersistenceMode mode )
		{
		}
	}
}
