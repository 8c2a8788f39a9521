using System.ComponentModel;
using Infragistics.UltraChart.Shared.Events;

namespace Infragistics.UltraChart.Resources.Appearance
{
	/// <summary>
	/// Base class of the appearances that a chart hands its <see cref="IChartComponent"/>.
	/// </summary>
	/// <remarks>
	/// A property change tells the component and marks the appearance as one to save; while
	/// updates are held back with <see cref="SetNoUpdate"/>, changes are neither told nor
	/// marked, which is how an owner applies its own default settings.
	/// </remarks>
	public abstract class ChartTypeAppearance
	{
		#region Members

		/// <summary>
		/// Provider of chart services; null when the appearance belongs to no chart.
		/// </summary>
		protected IChartComponent component;

		private bool noUpdate;
		private bool dirty;

		#endregion Members

		#region Constructor

		/// <summary>
		/// Initializes a new instance bound to the specified <see cref="IChartComponent"/>.
		/// </summary>
		/// <param name="component">Provider of chart services.</param>
		protected ChartTypeAppearance( IChartComponent component )
		{
			this.component = component;
		}

		#endregion Constructor

		#region Methods

		/// <summary>
		/// Sets the <see cref="IChartComponent"/> object associated with this appearance.
		/// </summary>
		/// <param name="component">Provider of chart services.</param>
		public virtual void SetComponent( IChartComponent component )
		{
			this.component = component;
		}

		/// <summary>
		/// Returns true while updates are held back.
		/// </summary>
		public bool GetNoUpdate( )
		{
			return this.noUpdate;
		}

		/// <summary>
		/// Holds back (true) or lets through (false) the updates that changes cause.
		/// </summary>
		public void SetNoUpdate( bool noUpdate )
		{
			this.noUpdate = noUpdate;
		}

		/// <summary>
		/// Marks (true) or clears (false) this appearance as changed, so as one to save.
		/// </summary>
		public void SetDirty( bool dirty )
		{
			this.dirty = dirty;
		}

		/// <summary>
		/// Marks the appearance as changed and tells the component, unless updates are held back.
		/// </summary>
		/// <param name="dataChanged">True when the chart's data must be processed again.</param>
		/// <param name="redraw">True when the chart must be drawn again.</param>
		protected void UpdateAll( bool dataChanged, bool redraw )
		{
			if ( this.noUpdate )
				return;

			this.dirty = true;
			if ( null != this.component )
				this.component.OnAppearanceChanged( dataChanged, redraw );
		}

		/// <summary>
		/// Returns true if the appearance has been changed since it was made.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual bool ShouldSerialize( )
		{
			return this.dirty;
		}

		#endregion Methods
	}

	/// <summary>
	/// Specifies the appearance of a chart shape and how the data values associated with it are displayed.
	/// </summary>
	public class DataAppearance : ChartTypeAppearance
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DataAppearance"/> class with default properties.
		/// </summary>
		/// <param name="component">Provider of chart services.</param>
		public DataAppearance( IChartComponent component ) : base( component ) { }
	}

	/// <summary>
	/// Specifies how a chart treats a missing (null) data value.
	/// </summary>
	public enum NullHandling
	{
		/// <summary>The value is plotted as zero.</summary>
		Zero,
		/// <summary>The value is taken from the values on either side of it.</summary>
		Interpolate
	}
}
