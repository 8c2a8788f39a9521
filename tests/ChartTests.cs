/*
 * Checks how the column-line and composite chart appearances keep their parts and collections
 * bound to an owning chart and report changes to it. A counting stub chart records each
 * OnAppearanceChanged call, so each test reads the count after a run of setter calls, resets,
 * additions or a SetComponent switch to a second chart. Other tests check what ShouldSerialize
 * says before and after changes. One test shows an appearance in a PropertyGrid to read its
 * description and category.
 */
using System;
using System.Windows.Forms;
using Infragistics.UltraChart.Core.Layers;
using Infragistics.UltraChart.Data.Series;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Events;
using Xunit;

public class ChartTests
{
	// The chart that owns the appearance: counts what it is told.
	class Chart : IChartComponent
	{
		/// <summary>
		/// Counts every OnAppearanceChanged call whatever its flags; tests read it as the number of
		/// notifications and may zero it between steps.
		/// </summary>
		public int Changes;
		public void OnAppearanceChanged(bool dataChanged, bool redraw) { Changes++; }
	}

	// A data part that shows which chart it reports to.
	class Data : DataAppearance
	{
		/// <summary>
		/// Passes null as the owning component, so Chart below reads null until an appearance binds
		/// this part to its own chart.
		/// </summary>
		public Data() : base(null) { }
		public IChartComponent Chart { get { return component; } }
	}

	/// <summary>
	/// An empty series, enough to be added to a composite appearance's Series collection.
	/// </summary>
	class Points : ISeries { }

	[Fact]
	public void ColumnLineAppearanceReplacesNullPartsWithDefaultsAndTellsTheChart()
	{
		var chart = new Chart();
		var look = new ColumnLineChartAppearance(chart);
		// A fresh appearance's column part starts at a SeriesSpacing of zero, and building it
		// sends no notification. This zero differs from ColumnChartAppearance's own default, which
		// the reset test checks.
		Assert.Equal(0, look.Column.SeriesSpacing);
		Assert.Equal(0, chart.Changes);
		Assert.False(look.ShouldSerialize());

		var column = look.Column;
		// Each of the four null assignments counts one notification, giving 4. The parts read back
		// afterwards are new default objects, neither null nor the earlier column.
		look.Line = null;
		look.Column = null;
		look.ColumnData = null;
		look.LineData = null;
		Assert.Equal(4, chart.Changes);
		Assert.NotSame(column, look.Column);
		Assert.Equal(0, look.Column.SeriesSpacing);
		Assert.NotNull(look.ColumnData);
		Assert.NotNull(look.LineData);

		// Edits on the replacement parts still reach the chart: two more notifications make 6, so
		// the new parts are bound to it.
		look.Column.ColumnSpacing = 2;
		look.Line.Thickness = 3;
		Assert.Equal(6, chart.Changes);
	}

	[Fact]
	public void GivenPartsAreBoundToTheAppearancesChart()
	{
		var chart = new Chart();
		var look = new ColumnLineChartAppearance(chart);
		var data = new Data();
		// Parts created with no chart are bound to the appearance's chart when assigned. The three
		// assignments give 3, and the two later edits inside them give 5.
		look.Column = new ColumnChartAppearance(null);
		look.Line = new LineChartAppearance(null);
		look.LineData = data;
		Assert.Equal(3, chart.Changes);

		look.Column.NullHandling = NullHandling.Interpolate;
		look.Line.MidPointAnchors = true;
		Assert.Equal(5, chart.Changes);
		// The data part handed in now reports to the same chart through its protected component
		// field.
		Assert.Same(chart, data.Chart);
	}

	[Fact]
	public void AChangedPartIsSaved()
	{
		var look = new ColumnLineChartAppearance(null);
		// Changing one property inside the line part is enough for the whole appearance to want
		// saving.
		look.Line.DrawStyle = System.Drawing.Drawing2D.DashStyle.Dash;
		Assert.True(look.ShouldSerialize());

		// A data part given to the setter is marked as changed, even a fresh one.
		look = new ColumnLineChartAppearance(null);
		// ResetColumnData passes a new data part to the setter. That counts as a change even
		// though the part holds only defaults.
		look.ResetColumnData();
		Assert.True(look.ShouldSerialize());
	}

	[Fact]
	public void ResetLineAndResetColumnRestoreDefaultsOnTheSameParts()
	{
		var look = new ColumnLineChartAppearance(null);
		var line = look.Line;
		var column = look.Column;
		line.Thickness = 7;
		column.ColumnSpacing = 3;
		// Reset restores defaults inside the existing part objects rather than swapping in new
		// ones, so references taken earlier stay valid.
		look.ResetLine();
		look.ResetColumn();
		Assert.Same(line, look.Line);
		Assert.Same(column, look.Column);
		Assert.Equal(new LineChartAppearance(null).Thickness, line.Thickness);
		Assert.Equal(0, column.ColumnSpacing);
		// The column appearance's own default, not the zero of the constructor.
		Assert.Equal(new ColumnChartAppearance(null).SeriesSpacing, column.SeriesSpacing);
		// With the line before, this shows that the reset column has a nonzero SeriesSpacing,
		// unlike the zero a fresh appearance starts with.
		Assert.NotEqual(0, column.SeriesSpacing);
	}

	[Fact]
	public void SetComponentRebindsAllFourParts()
	{
		var first = new Chart();
		var second = new Chart();
		var look = new ColumnLineChartAppearance(first);
		var data = new Data();
		look.ColumnData = data;
		// Zeroed after setup so that only notifications after the switch are counted.
		first.Changes = 0;

		// After the switch, two property edits and one null assignment give 3 on the second chart
		// and none on the first. The data part assigned earlier now reports to the second chart
		// too.
		look.SetComponent(second);
		look.Column.SeriesSpacing = 2;
		look.Line.Thickness = 4;
		look.Line = null;
		Assert.Equal(0, first.Changes);
		Assert.Equal(3, second.Changes);
		Assert.Same(second, data.Chart);
	}

	[Fact]
	public void CompositeAppearanceSavesItemsAndResetEmptiesTheSameCollections()
	{
		var chart = new Chart();
		var look = new CompositeChartAppearance(chart);
		Assert.False(look.ShouldSerialize());
		var series = look.Series;
		var layers = look.ChartLayers;
		var areas = look.ChartAreas;
		var legends = look.Legends;
		// One Add in each of the four collections gives one notification each, so 4.
		series.Add(new Points());
		layers.Add(new ChartLayerAppearance());
		areas.Add(new ChartAreaAppearance());
		legends.Add(new LegendsAppearance());
		Assert.True(look.ShouldSerialize());
		Assert.Equal(4, chart.Changes);

		// Reset clears each collection in place with one notification per collection, making 8,
		// and the same collection objects remain.
		look.Reset();
		Assert.False(look.ShouldSerialize());
		Assert.Equal(8, chart.Changes);
		Assert.Same(series, look.Series);
		Assert.Same(layers, look.ChartLayers);
		Assert.Same(areas, look.ChartAreas);
		Assert.Same(legends, look.Legends);
		Assert.Equal(0, series.Count + layers.Count + areas.Count + legends.Count);
	}

	[Fact]
	public void AnItemInAnyOneCollectionIsSaved()
	{
		var adds = new Action<CompositeChartAppearance>[]
		{
			a => a.Series.Add(new Points()),
			a => a.ChartLayers.Add(new ChartLayerAppearance()),
			a => a.ChartAreas.Add(new ChartAreaAppearance()),
			a => a.Legends.Add(new LegendsAppearance()),
		};
		// Each addition runs on its own fresh appearance, showing that one item in any single
		// collection is enough for ShouldSerialize.
		foreach (var add in adds)
		{
			var look = new CompositeChartAppearance();
			add(look);
			Assert.True(look.ShouldSerialize());
		}
	}

	[Fact]
	public void CompositeSetComponentRebindsAllFourCollections()
	{
		var first = new Chart();
		var second = new Chart();
		var look = new CompositeChartAppearance(first);
		// Items added after the switch notify only the second chart, one per collection.
		look.SetComponent(second);
		look.Series.Add(new Points());
		look.ChartLayers.Add(new ChartLayerAppearance());
		look.ChartAreas.Add(new ChartAreaAppearance());
		look.Legends.Add(new LegendsAppearance());
		Assert.Equal(0, first.Changes);
		Assert.Equal(4, second.Changes);
	}

	[Fact]
	public void PropertyGridShowsLocalizedDescriptionAndCategory()
	{
		using (var form = new Form())
		using (var grid = new PropertyGrid())
		{
			form.Controls.Add(grid);
			grid.SelectedObject = new ColumnLineChartAppearance();
			// The form is shown so the grid builds its items. The walk then climbs from the
			// selected item to the root before searching the whole tree.
			form.Show();
			GridItem item = grid.SelectedGridItem;
			while (item.Parent != null)
				item = item.Parent;
			GridItem line = Find(item, "Line");
			Assert.NotNull(line);
			Assert.Equal("The appearance of the line component of the chart.", line.PropertyDescriptor.Description);
			Assert.Equal("Chart Data", line.PropertyDescriptor.Category);
			// The Line row's parent is the category group, whose label matches the category
			// string.
			Assert.Equal("Chart Data", line.Parent.Label);
		}
	}

	/// <summary>
	/// Depth-first search from item for the first grid item whose label matches exactly; it returns
	/// null when none does.
	/// </summary>
	static GridItem Find(GridItem item, string label)
	{
		if (item.Label == label)
			return item;
		foreach (GridItem child in item.GridItems)
		{
			GridItem found = Find(child, label);
			if (found != null)
				return found;
		}
		return null;
	}
}
