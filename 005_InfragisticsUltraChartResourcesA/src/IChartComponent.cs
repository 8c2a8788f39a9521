namespace Infragistics.UltraChart.Shared.Events
{
	/// <summary>
	/// Provider of chart services: the chart that owns an appearance and is told when it changes.
	/// </summary>
	public interface IChartComponent
	{
		/// <summary>
		/// Called when an appearance or one of its collections owned by this chart has changed.
		/// </summary>
		/// <param name="dataChanged">True when the chart's data must be processed again.</param>
		/// <param name="redraw">True when the chart must be drawn again.</param>
		void OnAppearanceChanged( bool dataChanged, bool redraw );
	}
}

// Imported by the appearance files; nothing here fills it yet.
namespace Infragistics.UltraChart.Core.Primitives { }
