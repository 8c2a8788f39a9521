using System.Collections.ObjectModel;
using Infragistics.UltraChart.Shared.Events;
using Infragistics.UltraChart.Resources.Appearance;

namespace Infragistics.UltraChart.Resources.Appearance
{
	/// <summary>
	/// Base class of the collections that an appearance owns; a change to one tells its <see cref="IChartComponent"/>.
	/// </summary>
	public abstract class ChartComponentCollection<T> : Collection<T>
	{
		private IChartComponent component;

		/// <summary>
		/// Initializes a new empty collection bound to the specified <see cref="IChartComponent"/>.
		/// </summary>
		/// <param name="component">Provider of chart services.</param>
		protected ChartComponentCollection( IChartComponent component )
		{
			this.component = component;
		}

		/// <summary>
		/// Sets the <see cref="IChartComponent"/> object that this collection tells of its changes.
		/// </summary>
		/// <param name="component">Provider of chart services.</param>
		public void SetComponent( IChartComponent component )
		{
			this.component = component;
		}

		#region Collection overrides

		/// <summary>Inserts an item and tells the component.</summary>
		protected override void InsertItem( int index, T item )
		{
			base.InsertItem( index, item );
			this.OnChanged( );
		}

		/// <summary>Replaces an item and tells the component.</summary>
		protected override void SetItem( int index, T item )
		{
			base.SetItem( index, item );
			this.OnChanged( );
		}

		/// <summary>Removes an item and tells the component.</summary>
		protected override void RemoveItem( int index )
		{
			base.RemoveItem( index );
			this.OnChanged( );
		}

		/// <summary>Removes all items and tells the component.</summary>
		protected override void ClearItems( )
		{
			base.ClearItems( );
			this.OnChanged( );
		}

		#endregion Collection overrides

		private void OnChanged( )
		{
			if ( null != this.component )
				this.component.OnAppearanceChanged( true, true );
		}
	}

	/// <summary>
	/// Appearance of one layer of a Composite chart.
	/// </summary>
	public class ChartLayerAppearance { }

	/// <summary>
	/// Appearance of one chart area of a Composite chart.
	/// </summary>
	public class ChartAreaAppearance { }

	/// <summary>
	/// Appearance of one legend of a Composite chart.
	/// </summary>
	public class LegendsAppearance { }

	/// <summary>
	/// A collection of <see cref="LegendsAppearance"/> objects: the legends of a Composite chart.
	/// </summary>
	public class CompositeLegendCollection : ChartComponentCollection<LegendsAppearance>
	{
		/// <summary>
		/// Initializes a new empty collection bound to the specified <see cref="IChartComponent"/>.
		/// </summary>
		public CompositeLegendCollection( IChartComponent component ) : base( component ) { }
	}
}

namespace Infragistics.UltraChart.Core.Layers
{
	/// <summary>
	/// A collection of <see cref="ChartLayerAppearance"/> objects: the layers of a Composite chart.
	/// </summary>
	public class ChartLayerCollection : ChartComponentCollection<ChartLayerAppearance>
	{
		/// <summary>
		/// Initializes a new empty collection bound to the specified <see cref="IChartComponent"/>.
		/// </summary>
		public ChartLayerCollection( IChartComponent component ) : base( component ) { }
	}

	/// <summary>
	/// A collection of <see cref="ChartAreaAppearance"/> objects: the chart areas of a Composite chart.
	/// </summary>
	public class ChartAreaCollection : ChartComponentCollection<ChartAreaAppearance>
	{
		/// <summary>
		/// Initializes a new empty collection bound to the specified <see cref="IChartComponent"/>.
		/// </summary>
		public ChartAreaCollection( IChartComponent component ) : base( component ) { }
	}
}

namespace Infragistics.UltraChart.Data.Series
{
	/// <summary>
	/// A series of data to be plotted on a chart.
	/// </summary>
	public interface ISeries { }

	/// <summary>
	/// A collection of <see cref="ISeries"/> objects: the series of data plotted on a chart.
	/// </summary>
	public class SeriesCollection : ChartComponentCollection<ISeries>
	{
		/// <summary>
		/// Initializes a new empty collection bound to the specified <see cref="IChartComponent"/>.
		/// </summary>
		public SeriesCollection( IChartComponent component ) : base( component ) { }
	}
}
