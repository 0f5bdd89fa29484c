/*
 * Converts between Type objects and the "AssemblyName:Full.Type.Name" strings used by the XML
 * serializer, translating older names into current ones on the way in. StringToType rewrites the
 * incoming string through the TypeMapping chain, returns null for strings listed in DeletedTypes,
 * then either splits at the first colon (mapping the assembly part through AssemblyMapping) or
 * falls back to Type.GetType, and caches the result under the rewritten string. TypeToString
 * builds the string from the assembly's simple name plus either the type's FullName or the name
 * given by a SerializationTypeMappingAttribute, caching per Type. The three tables are filled once
 * by the static constructor and read without locks; each cache has its own ReaderWriterLockSlim.
 */
namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
	#region using

	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Reflection;
	using System.Text;
	using System.Threading;

	#endregion

	/// <summary>
	/// Helper class to parse a string to a type or a type to a string
	/// </summary>
	public static class String2Type
	{
		/// <summary>
		/// The static constructor runs once, before the first member of the class is used. The
		/// field initializers for the dictionaries, the set and the locks run before this body even
		/// though they appear further down, so the tables already exist when these methods fill
		/// them. The three calls write separate tables and none of them reads another, so their
		/// order among themselves does not matter.
		/// </summary>
		static String2Type()
		{
			// Filled first, but only read later by StringToType; once filled, TypeMapping is only
			// read, with no lock.
			InitializeTypeMappingTable();
			// Used only by TryGetTypeInfo, on the text before the first colon.
			InitializeAssemblyMappingTable();
			// Checked by StringToType only after TypeMapping has been applied to the string.
			InitializeDeletedTypesTable();
		}

		#region method InitializeAssemblyMappingTable

		/// <summary>
		/// Maps the assembly prefix of a type string to the assembly name that is actually loaded.
		/// No value here is itself a key, so ApplyMapping makes at most one hop. A prefix with no
		/// entry, such as "Cmm", "CalypsoImport", "InspectionPlan", "DataProvider" or
		/// "Report.Framework", is passed to AppDomain.Load unchanged.
		/// </summary>
		private static void InitializeAssemblyMappingTable()
		{
			// Example: TryGetTypeInfo on
			// "Elements:Zenlelio.WELVIREL.NGPS.Element.ControlChartElement" yields assemblyName
			// "Report.Elements" and typeName "Zenlelio.WELVIREL.NGPS.Element.ControlChartElement".
			// Keys compare by exact, case-sensitive match, so a prefix written as "elements" would
			// not be mapped.
			AssemblyMapping["Elements"] = "Report.Elements";
			AssemblyMapping["Elements.Audit"] = "Report.Elements.Audit";
			AssemblyMapping["Elements.Defect"] = "Report.Elements.Defect";
			AssemblyMapping["Elements.Formplot"] = "Report.Elements.Formplot";
			AssemblyMapping["Elements.Interactive"] = "Report.Elements.Interactive";
			AssemblyMapping["Elements.KpiPlot"] = "Report.Elements.KpiPlot";
			AssemblyMapping["Elements.MeasurementInput"] = "Report.Elements.MeasurementInput";
			AssemblyMapping["Elements.ScriptedPlot"] = "Report.Elements.ScriptedPlot";
			AssemblyMapping["Framework"] = "Report.Framework";
			// Key and value both contain a dot. The whole prefix is matched as one string, so
			// "Framework.Layouts" is looked up directly and is never split into "Framework" plus a
			// suffix.
			AssemblyMapping["Framework.Layouts"] = "Report.Framework.Layouts";
		}

		#endregion

		#region method InitializeDeletedTypesTable

		/// <summary>
		/// Lists final type strings for which StringToType returns null instead of loading a type.
		/// The set is tested against the string after every TypeMapping hop, so an entry matches
		/// only strings whose chain ends exactly on it. Each entry keeps the full "Prefix:Type"
		/// form, and the match is case-sensitive. Example:
		/// "Framework:Zenlelio.WELVIREL.NGPS.Element.XmlLabelDataFormatter" maps to
		/// "Framework:Zenlelio.WELVIREL.NGPS.Element.Label.XmlLabelDataFormatter". That string is
		/// not a TypeMapping key but is listed here, so it yields null.
		/// </summary>
		private static void InitializeDeletedTypesTable()
		{
			// HashSet.Add returns false and does not throw for a duplicate, so listing the same
			// string twice would be harmless.
			DeletedTypes.Add("DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.InspectionPlanModel.InspectionPlanFilter.UnreferencedCharacteristicsFilter");
			DeletedTypes.Add("Elements:Zenlelio.WELVIREL.NGPS.Element.Statistics.StatisticsImageElement");
			DeletedTypes.Add("Elements:Zenlelio.WELVIREL.NGPS.Element.RawDataPlotElement");
			DeletedTypes.Add("Elements:Zenlelio.WELVIREL.NGPS.Element.Table.FormplotTableElement");
			DeletedTypes.Add("Framework:Zenlelio.WELVIREL.NGPS.Element.Label.XmlLabelDataFormatter");
			DeletedTypes.Add("Framework:Zenlelio.WELVIREL.NGPS.Element.Label.ConditionalFloatLabelDataFormatter");
			DeletedTypes.Add("Elements:Zenlelio.WELVIREL.NGPS.Element.AdditionalXAxis.AdditionalXAxisDefinition");
			DeletedTypes.Add("Elements:Zenlelio.WELVIREL.NGPS.Element.AdditionalXAxis.AdditionalXAxisDefinitions");
			// Example chain ending here:
			// "DataProvider:…Data.Qdb.Controls.CategoryMultiCharacteristicFilterEntry" maps to
			// "DataProvider:…Data.Qdb.PlotDataFilter.CharacteristicFilter.CategoryMultiCharacteristicFilterEntry".
			// That maps to this "Framework:…PlotData.Filter.Characteristic" string, which has no
			// further mapping, so StringToType returns null after two hops.
			DeletedTypes.Add("Framework:Zenlelio.WELVIREL.NGPS.Data.PlotData.Filter.Characteristic.CategoryMultiCharacteristicFilterEntry");
			DeletedTypes.Add("Framework:Zenlelio.WELVIREL.NGPS.Data.PlotData.Filter.Characteristic.CharacteristicNameMultiCharacteristicFilterEntry");
			DeletedTypes.Add("Framework:Zenlelio.WELVIREL.NGPS.Data.PlotData.Filter.Characteristic.CharacteristicsLevelMultiCharacteristicFilterEntry");
			DeletedTypes.Add("Framework:Zenlelio.WELVIREL.NGPS.Data.PlotData.Filter.Characteristic.ToleratedMultiCharacteristicFilterEntry");
			DeletedTypes.Add("Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Action.PageFilterHyperRefActionType");
			DeletedTypes.Add("Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.InspectionPlan.Filter.MibaInfoFilter");
			DeletedTypes.Add("Elements.Formplot:Zenlelio.WELVIREL.NGPS.Element.Formplots.CirclelocationplotElement");
			DeletedTypes.Add("Elements:Zenlelio.WELVIREL.NGPS.ManualMeasurementInput.ScriptBoxMeasureDevice");
 		}

		#endregion

		#region method InitializeTypeMappingTable

		/// <summary>
		/// Maps an older full type string, including its assembly prefix, to a newer one. A value
		/// may itself be a key, and ApplyMapping follows such chains for up to six hops. Several
		/// keys may share a value, and a type that moved between assemblies is expressed by
		/// changing only the prefix. Entries use the dictionary indexer, so a key assigned twice
		/// keeps the later value and does not throw. Keys are matched exactly and case-sensitively.
		/// </summary>
		private static void InitializeTypeMappingTable()
		{
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.GridPlotContainer"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.DefaultGridPlot.GridPlotContainer";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.StandardFrameGroup"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.DefaultGridPlot.StandardFrameGroup";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.DefaultGridPlotElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.DefaultGridPlot.DefaultGridPlotElement";
			// The "+" separates a nested type name in the same way Type.FullName writes it.
			// Because keys are plain strings, a nested type can be remapped to a top-level one, as
			// here.
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.DefaultGridPlotElement+DefaultGridPlotLayout"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.DefaultGridPlot.DefaultGridPlotLayout";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.DefaultGridPlotElement+InternalContainer"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.Container";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Container"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.Container";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.DefaultGridPlotElement+InternalDefaultGridPlotElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.DefaultGridPlot.InternalDefaultGridPlotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.DefaultGridPlotElement+InternalReferenceElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.DefaultGridPlot.DefaultGridPlotElement.InternalReferenceElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.DefaultGridPlot.DefaultGridPlotElement.InternalReferenceElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.DefaultGridPlot.InternalReferenceElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.GridPlotContainer+GridPlotFlowLayout"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.DefaultGridPlot.GridPlotContainer+GridPlotFlowLayout";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.MultiCharacteristicElements.ProtocolTemplateElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.ProtocolRowTemplateElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.CirclePlotElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.Formplots.CircleplotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.CurvePlotElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.Formplots.CurveplotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.CylinderPlotElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.Formplots.CylinderplotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.LinePlotElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.Formplots.LineplotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.PlanePlotElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.Formplots.PlaneplotElement";
			// Key and value differ only in the case of one letter. This entry matches only because
			// the dictionary uses the default case-sensitive string comparison.
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Formplots.SurfacelineplotElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.Formplots.SurfaceLineplotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.ImageElement"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.ImageElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.MultiCharacteristicElements.HistogramElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.HistogramElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.ImageplotElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.DynamicImageElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.GridPlotElementLegend"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.PenLegendElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.IconElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.DynamicImageElement";
			TypeMapping["Layouts:Zenlelio.WELVIREL.NGPS.Layout.DynamicNetLayout"] = "Framework:Zenlelio.WELVIREL.NGPS.Layout.Layout";
			TypeMapping["Layouts:Zenlelio.WELVIREL.NGPS.Layout.AdjustingGridLayout"] = "Framework:Zenlelio.WELVIREL.NGPS.Layout.AdjustingGridLayout";
			TypeMapping["Layouts:Zenlelio.WELVIREL.NGPS.Layout.FlowLayout"] = "Framework:Zenlelio.WELVIREL.NGPS.Layout.FlowLayout";
			TypeMapping["Layouts:Zenlelio.WELVIREL.NGPS.Layout.GridLayout"] = "Framework:Zenlelio.WELVIREL.NGPS.Layout.GridLayout";
			TypeMapping["Layouts:Zenlelio.WELVIREL.NGPS.Layout.HorizontalFlowLayout"] = "Framework:Zenlelio.WELVIREL.NGPS.Layout.HorizontalFlowLayout";
			TypeMapping["Layouts:Zenlelio.WELVIREL.NGPS.Layout.VerticalFlowLayout"] = "Framework:Zenlelio.WELVIREL.NGPS.Layout.VerticalFlowLayout";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Layout.NullLayout"] = "Framework:Zenlelio.WELVIREL.NGPS.Layout.Layout";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.LabelElement"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.Label.LabelElement";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.DateLabelDataFormatter"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.Label.DateLabelDataFormatter";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.XmlLabelDataFormatter"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.Label.XmlLabelDataFormatter";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.FloatLabelDataFormatter"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.Label.FloatLabelDataFormatter";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.ConditionalFloatLabelDataFormatter"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.Label.ConditionalFloatLabelDataFormatter";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.AverageControlChartElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.ControlChartElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.StdDeviationControlChartElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.ControlChartElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.RangeControlChartElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.ControlChartElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.AuditTrendElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.Audit.AuditTrendElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.AuditTableElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.Audit.AuditTableElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.AuditPatchWorkElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.Audit.AuditPatchWorkElement";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Engine.Page"] = "Framework:Zenlelio.WELVIREL.NGPS.Page";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.MultiCharacteristicElements.NewLinePlotElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.LineGridPlotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.MultiCharacteristicElements.NewGridPlotElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.GridPlotElement";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.InteractiveElements.InteractiveButtonElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.InteractiveElements.InteractiveButtonElement";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.InteractiveElements.InteractiveCheckBoxElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.InteractiveElements.InteractiveCheckBoxElement";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.InteractiveElements.InteractiveInkCanvasElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.InteractiveElements.InteractiveInkCanvasElement";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.InteractiveElements.InteractiveRadioButtonElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.InteractiveElements.InteractiveRadioButtonElement";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.InteractiveElements.InteractiveTextElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.InteractiveElements.InteractiveTextElement";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.Label.DataBarBackgroundStyle"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.Label.MinimumMaximumDataBarBackgroundStyle";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.Label.LegacyDataBarBackgroundStyle"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.Label.MinimumMaximumDataBarBackgroundStyle";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.MultiCharacteristicElements.AutoMibaImageElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.AutoMibaImageElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.MultiCharacteristicElements.BoxPlotElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.BoxPlotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.MultiCharacteristicElements.XYPlotElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.XYPlotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.MultiCharacteristicElements.QualityBarPlotElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.QualityBarPlotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.MultiCharacteristicElements.QualityTrafficLightElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.QualityTrafficLightElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.MultiCharacteristicElements.QdbTableElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.QdbTableElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.MultiCharacteristicElements.ProtocolSubheadingTemplateElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.ProtocolSubheadingTemplateElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.MultiCharacteristicElements.ProtocolRowTemplateElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.ProtocolRowTemplateElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.MultiCharacteristicElements.ProtocolHeaderElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.ProtocolHeaderElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.MultiCharacteristicElements.ProtocolElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.ProtocolElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.MultiCharacteristicElements.PieChartElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.PieChartElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.MultiCharacteristicElements.ParetoPlotElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.ParetoPlotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.MultiCharacteristicElements.LineGridPlotElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.LineGridPlotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.MultiCharacteristicElements.GridPlotElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.GridPlotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.MultiCharacteristicElements.ErrorLinePlotElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.ErrorLinePlotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.MultiCharacteristicElements.CPlotElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.CPlotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.ParetoPlotElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.QuantityCounterPlots.BarPlotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.QualityBarPlotElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.QuantityCounterPlots.BarPlotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.PieChartElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.QuantityCounterPlots.PieChartElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.QualityTrafficLightElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.QuantityCounterPlots.QualityTrafficLightElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Defect.ColorProvider.PropertyDefectColorProvider"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.Defect.ColorProvider.ThreeColorScaleDefectColorProvider";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.OutOfToleranceBackgroundStyle"] = "DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.MeasurementValueColorScaleBackgroundStyle";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.Controls.CategoryMultiCharacteristicFilterEntry"] = "DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.CharacteristicFilter.CategoryMultiCharacteristicFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.Controls.CharacteristicNameMultiCharacteristicFilterEntry"] = "DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.CharacteristicFilter.CharacteristicNameMultiCharacteristicFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.Controls.CharacteristicsLevelMultiCharacteristicFilterEntry"] = "DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.CharacteristicFilter.CharacteristicsLevelMultiCharacteristicFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.Controls.CharacteristicsWithMeasDataMultiCharacteristicFilterEntry"] = "DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.CharacteristicFilter.CharacteristicsWithMeasDataMultiCharacteristicFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.Controls.MeasurementValueCatalogueFilterEntry"] = "DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.ValueFilter.MeasurementValueCatalogueFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.Controls.OutOfToleranceMultiCharacteristicFilterEntry"] = "DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.CharacteristicFilter.OutOfToleranceMultiCharacteristicFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.Controls.OutOfWarningLimitsMultiCharacteristicFilterEntry"] = "DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.CharacteristicFilter.OutOfWarningLimitsMultiCharacteristicFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.Controls.StatisticalValueMultiCharacteristicFilterEntry"] = "DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.CharacteristicFilter.StatisticalValueMultiCharacteristicFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.Controls.ToleratedMultiCharacteristicFilterEntry"] = "DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.CharacteristicFilter.ToleratedMultiCharacteristicFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.CharacteristicFilter.CategoryMultiCharacteristicFilterEntry"] = "DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.CharacteristicFilter.CategoryMultiCharacteristicFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.CharacteristicFilter.CharacteristicNameMultiCharacteristicFilterEntry"] = "DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.CharacteristicFilter.CharacteristicNameMultiCharacteristicFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.CharacteristicFilter.CharacteristicsLevelMultiCharacteristicFilterEntry"] = "DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.CharacteristicFilter.CharacteristicsLevelMultiCharacteristicFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.CharacteristicFilter.OutOfToleranceMultiCharacteristicFilterEntry"] = "DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.CharacteristicFilter.OutOfToleranceMultiCharacteristicFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.CharacteristicFilter.OutOfWarningLimitsMultiCharacteristicFilterEntry"] = "DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.CharacteristicFilter.OutOfWarningLimitsMultiCharacteristicFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.CharacteristicFilter.CharacteristicsWithMeasDataMultiCharacteristicFilterEntry"] = "DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.CharacteristicFilter.CharacteristicsWithMeasDataMultiCharacteristicFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.CharacteristicFilter.MeasurementValueCatalogueFilterEntry"] = "DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.ValueFilter.MeasurementValueCatalogueFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.CharacteristicFilter.StatisticalValueMultiCharacteristicFilterEntry"] = "DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.CharacteristicFilter.StatisticalValueMultiCharacteristicFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.CharacteristicFilter.ToleratedMultiCharacteristicFilterEntry"] = "DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.CharacteristicFilter.ToleratedMultiCharacteristicFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.CharacteristicFilter.OutOfToleranceMultiCharacteristicFilterEntry"] = "DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.CharacteristicFilter.OutOfToleranceMultiCharacteristicFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.CharacteristicFilter.OutOfWarningLimitsMultiCharacteristicFilterEntry"] = "DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.CharacteristicFilter.OutOfWarningLimitsMultiCharacteristicFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.InspectionPlanModel.Filter"] = "DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.InspectionPlanModel.InspectionPlanFilter.Filter";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.InspectionPlanModel.MibaInfoFilter"] = "DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.InspectionPlanModel.InspectionPlanFilter.MibaInfoFilter";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.InspectionPlanModel.ToleratedCharacteristicsFilter"] = "DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.InspectionPlanModel.InspectionPlanFilter.ToleratedCharacteristicsFilter";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.HyperRef.ExportMeasurementTableHyperRefAction"] = "DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.HyperRef.ExcelExportHyperRefAction";

			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Actions.PageGroupSelectionHyperRefAction"] = "Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Actions.PageFilterDialogHyperRefAction";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.MeasurementValueColorScaleBackgroundStyle"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.MeasurementValueColorScaleBackgroundStyle";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.CharacteristicFilter.CategoryMultiCharacteristicFilterEntry"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.PlotData.Filter.Characteristic.CategoryMultiCharacteristicFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.CharacteristicFilter.CharacteristicNameMultiCharacteristicFilterEntry"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.PlotData.Filter.Characteristic.CharacteristicNameMultiCharacteristicFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.CharacteristicFilter.CharacteristicsLevelMultiCharacteristicFilterEntry"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.PlotData.Filter.Characteristic.CharacteristicsLevelMultiCharacteristicFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.CharacteristicFilter.CharacteristicsWithMeasDataMultiCharacteristicFilterEntry"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.PlotData.Filter.Characteristic.CharacteristicsWithMeasDataMultiCharacteristicFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.CharacteristicFilter.OutOfToleranceCharacteristicFilterEntry"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.PlotData.Filter.Characteristic.OutOfToleranceCharacteristicFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.CharacteristicFilter.OutOfToleranceMultiCharacteristicFilterEntry"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.PlotData.Filter.Characteristic.OutOfToleranceMultiCharacteristicFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.CharacteristicFilter.OutOfWarningLimitsCharacteristicFilterEntry"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.PlotData.Filter.Characteristic.OutOfWarningLimitsMultiCharacteristicFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.CharacteristicFilter.OutOfWarningLimitsMultiCharacteristicFilterEntry"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.PlotData.Filter.Characteristic.OutOfWarningLimitsMultiCharacteristicFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.CharacteristicFilter.StatisticalValueMultiCharacteristicFilterEntry"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.PlotData.Filter.Characteristic.StatisticalValueMultiCharacteristicFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.CharacteristicFilter.ToleratedMultiCharacteristicFilterEntry"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.PlotData.Filter.Characteristic.ToleratedMultiCharacteristicFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.MeasurementFilter.MeasurementRangeFilterEntry"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.PlotData.Filter.Measurement.MeasurementRangeFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.MeasurementFilter.MeasurementAttributeFilterEntry"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.PlotData.Filter.Measurement.MeasurementAttributeFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.ValueFilter.MeasurementValueCatalogueFilterEntry"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.PlotData.Filter.Value.MeasurementValueCatalogueFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.ValueFilter.OutOfToleranceValueFilterEntry"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.PlotData.Filter.Value.OutOfToleranceValueFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.PlotDataFilter.ValueFilter.OutOfWarningLimitsValueFilterEntry"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.PlotData.Filter.Value.OutOfWarningLimitsValueFilterEntry";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.InspectionPlanModel.InspectionPlanFilter.Filter"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.InspectionPlanModel.InspectionPlanFilter.Filter";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.InspectionPlanModel.InspectionPlanFilter.MibaInfoFilter"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.InspectionPlanModel.InspectionPlanFilter.MibaInfoFilter";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.InspectionPlanModel.InspectionPlanFilter.ToleratedCharacteristicsFilter"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.InspectionPlanModel.InspectionPlanFilter.ToleratedCharacteristicsFilter";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.HyperRef.ExportMeasurementTableHyperRefAction"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.HyperRef.ExcelExportHyperRefAction";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.HyperRef.EditMeasurementHyperRefAction"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.HyperRef.EditMeasurementHyperRefAction";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.HyperRef.RawDataHyperRefAction"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.HyperRef.RawDataHyperRefAction";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.HyperRef.InteractiveTextElementExportHyperRefAction"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.HyperRef.InteractiveTextElementExportHyperRefAction";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.HyperRef.InteractiveTextElementImportHyperRefAction"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.HyperRef.InteractiveTextElementImportHyperRefAction";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.HyperRef.ExcelExportHyperRefAction"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.HyperRef.ExcelExportHyperRefAction";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.GageRRDataBarBackgroundStyle"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.GageRR.GageRRDataBarBackgroundStyle";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.GageRRPictureBackgroundStyle"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.GageRR.GageRRPictureBackgroundStyle";

			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.GageRR.GageRRDataBarBackgroundStyle"] = "Framework:Zenlelio.WELVIREL.Globals.Statistics.GageRR.GageRRDataBarBackgroundStyle";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.GageRR.GageRRPictureBackgroundStyle"] = "Framework:Zenlelio.WELVIREL.Globals.Statistics.GageRR.GageRRPictureBackgroundStyle";

			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.InspectionPlanModel.InspectionPlanEntityComparer"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.InspectionPlanModel.InspectionPlanEntityComparer";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.CharacteristicComparer.StatisticalValueMultiCharacteristicComparer"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.PlotData.Comparer.StatisticalValueMultiCharacteristicComparer";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.CharacteristicComparer.ToleranceUsageMultiCharacteristicComparer"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.PlotData.Comparer.ToleranceUsageMultiCharacteristicComparer";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.CharacteristicComparer.CharacteristicAttributeCharacteristicComparer"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.PlotData.Comparer.CharacteristicAttributeCharacteristicComparer";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.MeasurementModel.EditableMeasurementHyperRefAction"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.MeasurementModel.EditableMeasurementHyperRefAction";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.MeasurementValuePictureBackgroundStyle"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.MeasurementValuePictureBackgroundStyle";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.MeasurementValueDataBarBackgroundStyle"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.MeasurementValueDataBarBackgroundStyle";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.MeasurementValueTendencyBackgroundStyle"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.MeasurementValueTendencyBackgroundStyle";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.QdbNumericLabelDataConditions+OutOfToleranceLabelDataCondition"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.QdbNumericLabelDataConditions+OutOfToleranceLabelDataCondition";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.QdbNumericLabelDataConditions+WithinToleranceLabelDataCondition"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.QdbNumericLabelDataConditions+WithinToleranceLabelDataCondition";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.QdbNumericLabelDataConditions+OutOfWarningLimitLabelDataCondition"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.QdbNumericLabelDataConditions+OutOfWarningLimitLabelDataCondition";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.QdbNumericLabelDataConditions+WithinWarningLimitLabelDataCondition"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.QdbNumericLabelDataConditions+WithinWarningLimitLabelDataCondition";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.QdbNumericLabelDataConditions+ToleranceUsageLessThanLabelDataCondition"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.QdbNumericLabelDataConditions+ToleranceUsageLessThanLabelDataCondition";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.QdbNumericLabelDataConditions+ToleranceUsageGreaterThanLabelDataCondition"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.QdbNumericLabelDataConditions+ToleranceUsageGreaterThanLabelDataCondition";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.QdbNumericLabelDataConditions+AbsoluteToleranceUsageLessThanLabelDataCondition"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.QdbNumericLabelDataConditions+AbsoluteToleranceUsageLessThanLabelDataCondition";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Qdb.QdbNumericLabelDataConditions+AbsoluteToleranceUsageGreaterThanLabelDataCondition"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.QdbNumericLabelDataConditions+AbsoluteToleranceUsageGreaterThanLabelDataCondition";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.ConnectionPoints.AutoShapeConnectionPoint"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.ConnectionPoints.RelativeConnectionPoint";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Table.CalypsoTableElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.Table.TableElement";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Data.PlotData.Comparer.StatisticalValueMultiCharacteristicComparer"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.PlotData.Comparer.Characteristic.StatisticalValueMultiCharacteristicComparer";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Data.PlotData.Comparer.ToleranceUsageMultiCharacteristicComparer"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.PlotData.Comparer.Characteristic.ToleranceUsageMultiCharacteristicComparer";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Data.PlotData.Comparer.CharacteristicAttributeCharacteristicComparer"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.PlotData.Comparer.Characteristic.CharacteristicAttributeCharacteristicComparer";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.AdditionalXAxisAttribute"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.AdditionalXAxis.AdditionalXAxisDefinition";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.AdditionalXAxisAttributes"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.AdditionalXAxis.AdditionalXAxisDefinitions";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Triton.StaticPathVariable"] = "CalypsoImport:Zenlelio.WELVIREL.QdbImport.Data.StaticPathVariable";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Triton.ElementPathVariable"] = "CalypsoImport:Zenlelio.WELVIREL.QdbImport.Data.ElementPathVariable";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Triton.HeaderPathVariable"] = "CalypsoImport:Zenlelio.WELVIREL.QdbImport.Data.HeaderPathVariable";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Triton.ParentElementVariable"] = "CalypsoImport:Zenlelio.WELVIREL.QdbImport.Data.ParentElementVariable";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Triton.RelativeElementPathPathVariable"] = "CalypsoImport:Zenlelio.WELVIREL.QdbImport.Data.RelativeElementPathPathVariable";
			TypeMapping["DataProvider:Zenlelio.WELVIREL.NGPS.Data.Triton.RelativeElementPathWithoutGroupsPathVariable"] = "CalypsoImport:Zenlelio.WELVIREL.QdbImport.Data.RelativeElementPathWithoutGroupsPathVariable";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.AutoMibaImageElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.ImageElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Statistics.DefaultStatisticsTestElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.Statistics.StatisticsTestElement";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Actions.PageFilterDialogHyperRefAction"] = "Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Actions.PageFilterHyperRefAction";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Actions.BuiltInHyperRefAction"] = "Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Action.BuiltInHyperRefAction";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Actions.BuiltInHyperRefActionType"] = "Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Action.BuiltInHyperRefActionType";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.MeasurementModel.EditableMeasurementHyperRefAction"] = "Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Action.EditableMeasurementHyperRefAction";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.MeasurementModel.EditableMeasurementHyperRefActionType"] = "Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Action.EditableMeasurementHyperRefActionType";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.HyperRef.EditMeasurementHyperRefAction"] = "Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Action.EditMeasurementHyperRefAction";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.HyperRef.PageDataBindingHyperRefAction"] = "Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Action.PageDataBindingHyperRefAction";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Actions.PageFilterHyperRefAction"] = "Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Action.PageFilterHyperRefAction";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Actions.PageFilterHyperRefActionType"] = "Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Action.PageFilterHyperRefActionType";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Actions.PageNavigationHyperRefAction"] = "Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Action.PageNavigationHyperRefAction";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.HyperRef.RawDataHyperRefAction"] = "Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Action.RawDataHyperRefAction";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.HyperRef.RawDataHyperRefActionType"] = "Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Action.RawDataHyperRefActionType";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Actions.ReportNavigationData"] = "Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Action.ReportNavigationData";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Actions.ReportNavigationHyperRefAction"] = "Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Action.ReportNavigationHyperRefAction";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Actions.ShellExecuteHyperRefAction"] = "Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Action.ShellExecuteHyperRefAction";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Actions.SimpleNavigationHyperRefAction"] = "Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Action.SimpleNavigationHyperRefAction";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Actions.SimpleNavigationType"] = "Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Action.SimpleNavigationType";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.HyperRef.SyncMeasurementHyperRefAction"] = "Cmm:Zenlelio.WELVIREL.Cmm.Synchronization.HyperRef.Action.SyncMeasurementHyperRefAction";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.HyperRef.Action.SyncMeasurementHyperRefAction"] = "Cmm:Zenlelio.WELVIREL.Cmm.Synchronization.HyperRef.Action.SyncMeasurementHyperRefAction";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.ElementExchange.ElementExchangeHyperRefAction"] = "Elements:Zenlelio.WELVIREL.NGPS.HyperRef.Action.ElementExchangeHyperRefAction";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.HyperRef.ExcelExportHyperRefAction"] = "Elements:Zenlelio.WELVIREL.NGPS.HyperRef.Action.ExcelExportHyperRefAction";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.HyperRef.InteractiveTextElementExportHyperRefAction"] = "Elements:Zenlelio.WELVIREL.NGPS.HyperRef.Action.InteractiveTextElementExportHyperRefAction";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.HyperRef.InteractiveTextElementFileContentCache"] = "Elements:Zenlelio.WELVIREL.NGPS.HyperRef.Action.InteractiveTextElementFileContentCache";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.HyperRef.InteractiveTextElementHyperRefAction"] = "Elements:Zenlelio.WELVIREL.NGPS.HyperRef.Action.InteractiveTextElementHyperRefAction";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.HyperRef.InteractiveTextElementImportHyperRefAction"] = "Elements:Zenlelio.WELVIREL.NGPS.HyperRef.Action.InteractiveTextElementImportHyperRefAction";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.HyperRef.ProtocolRowTemplateExchangeHyperRefAction"] = "Elements:Zenlelio.WELVIREL.NGPS.HyperRef.Action.ProtocolRowTemplateExchangeHyperRefAction";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.COMPortCommunication.BobeBox"] = "Elements:Zenlelio.WELVIREL.NGPS.ManualMeasurementInput.BobeBoxMeasureDevice";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.COMPortCommunication.IBRitBox"] = "Elements:Zenlelio.WELVIREL.NGPS.ManualMeasurementInput.IBRitBoxMeasureDevice";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.COMPortCommunication.ScriptBox"] = "Elements:Zenlelio.WELVIREL.NGPS.ManualMeasurementInput.ScriptBoxMeasureDevice";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.COMPortCommunication.SteinwaldBox"] = "Elements:Zenlelio.WELVIREL.NGPS.ManualMeasurementInput.SteinwaldBoxMeasureDevice";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.COMPortCommunication.Sylvac"] = "Elements:Zenlelio.WELVIREL.NGPS.ManualMeasurementInput.SylvacMeasureDevice";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.InteractiveElements.GaugeReader"] = "Elements:Zenlelio.WELVIREL.NGPS.ManualMeasurementInput.MeasureDeviceList";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.HandInput.MeasureDeviceList"] = "Elements:Zenlelio.WELVIREL.NGPS.ManualMeasurementInput.MeasureDeviceList";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.InteractiveElements.InteractiveMibaImageElement"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.InteractiveElements.InteractiveMibaImage.InteractiveMibaImageElement";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.LastPeriodDateSearchCriteriaDescription"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.MeasurementSearchCriteria.LastPeriodDateSearchCriteriaDescription";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.TimeSpanDateSearchCriteriaDescription"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.MeasurementSearchCriteria.TimeSpanDateSearchCriteriaDescription";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.MeasurementSearchCritieria.LastPeriodDateSearchCriteriaDescription"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.MeasurementSearchCriteria.LastPeriodDateSearchCriteriaDescription";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.MeasurementSearchCritieria.TimeSpanDateSearchCriteriaDescription"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.MeasurementSearchCriteria.TimeSpanDateSearchCriteriaDescription";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.MeasurementValueColorScaleBackgroundStyle"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.BackgroundStyles.MeasurementValueColorScaleBackgroundStyle";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.MeasurementValueDataBarBackgroundStyle"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.BackgroundStyles.MeasurementValueDataBarBackgroundStyle";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.MeasurementValuePictureBackgroundStyle"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.BackgroundStyles.MeasurementValuePictureBackgroundStyle";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.MeasurementValueTendencyBackgroundStyle"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.BackgroundStyles.MeasurementValueTendencyBackgroundStyle";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.HorizontalFlowContainer"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.HorizontalFlowContainer";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.HorizontalGridFlowContainer"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.HorizontalGridFlowContainer";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.VerticalFlowContainer"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.VerticalFlowContainer";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.VerticalGridFlowContainer"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.VerticalGridFlowContainer";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Layout.AdjustingGridLayout"] = "Framework.Layouts:Zenlelio.WELVIREL.NGPS.Layout.AdjustingGridLayout";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Layout.ConstrainedAdjustingGridLayout"] = "Framework.Layouts:Zenlelio.WELVIREL.NGPS.Layout.ConstrainedAdjustingGridLayout";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Layout.FlowLayout"] = "Framework.Layouts:Zenlelio.WELVIREL.NGPS.Layout.FlowLayout";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Layout.GridLayout"] = "Framework.Layouts:Zenlelio.WELVIREL.NGPS.Layout.GridLayout";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Layout.HorizontalFlowLayout"] = "Framework.Layouts:Zenlelio.WELVIREL.NGPS.Layout.HorizontalFlowLayout";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Layout.MibaLayout"] = "Framework.Layouts:Zenlelio.WELVIREL.NGPS.Layout.MibaLayout";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Layout.TableLayout"] = "Framework.Layouts:Zenlelio.WELVIREL.NGPS.Layout.TableLayout";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Layout.VerticalFlowLayout"] = "Framework.Layouts:Zenlelio.WELVIREL.NGPS.Layout.VerticalFlowLayout";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Layout.WrappingFlowLayout"] = "Framework.Layouts:Zenlelio.WELVIREL.NGPS.Layout.WrappingFlowLayout";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Formplots.AxialityplotElement"] = "Elements.Formplot:Zenlelio.WELVIREL.NGPS.Element.Formplots.AxialityplotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Formplots.BorepatternplotElement"] = "Elements.Formplot:Zenlelio.WELVIREL.NGPS.Element.Formplots.BorepatternplotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Formplots.CirclelocationplotElement"] = "Elements.Formplot:Zenlelio.WELVIREL.NGPS.Element.Formplots.CirclelocationplotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Formplots.CircleplotElement"] = "Elements.Formplot:Zenlelio.WELVIREL.NGPS.Element.Formplots.CircleplotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Formplots.CircleprofileplotElement"] = "Elements.Formplot:Zenlelio.WELVIREL.NGPS.Element.Formplots.CircleprofileplotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Formplots.CurveplotElement"] = "Elements.Formplot:Zenlelio.WELVIREL.NGPS.Element.Formplots.CurveplotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Formplots.CylinderplotElement"] = "Elements.Formplot:Zenlelio.WELVIREL.NGPS.Element.Formplots.CylinderplotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Formplots.FlushAndGapPlotElement"] = "Elements.Formplot:Zenlelio.WELVIREL.NGPS.Element.Formplots.FlushAndGapPlotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Formplots.FourierplotElement"] = "Elements.Formplot:Zenlelio.WELVIREL.NGPS.Element.Formplots.FourierplotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Formplots.LineplotElement"] = "Elements.Formplot:Zenlelio.WELVIREL.NGPS.Element.Formplots.LineplotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Formplots.PitchplotElement"] = "Elements.Formplot:Zenlelio.WELVIREL.NGPS.Element.Formplots.PitchplotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Formplots.PlaneplotElement"] = "Elements.Formplot:Zenlelio.WELVIREL.NGPS.Element.Formplots.PlaneplotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Formplots.RoughnessplotElement"] = "Elements.Formplot:Zenlelio.WELVIREL.NGPS.Element.Formplots.RoughnessplotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Formplots.SurfaceLineplotElement"] = "Elements.Formplot:Zenlelio.WELVIREL.NGPS.Element.Formplots.SurfaceLineplotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Audit.AuditTableElement"] = "Elements.Audit:Zenlelio.WELVIREL.NGPS.Element.Audit.AuditTableElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Audit.AuditTrendElement"] = "Elements.Audit:Zenlelio.WELVIREL.NGPS.Element.Audit.AuditTrendElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Audit.AuditPatchWorkElement"] = "Elements.Audit:Zenlelio.WELVIREL.NGPS.Element.Audit.AuditPatchWorkElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Audit.AuditConfiguration"] = "Elements.Audit:Zenlelio.WELVIREL.NGPS.Element.Audit.AuditConfiguration";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.InspectionPlanModel.InspectionPlanFilter.Filter"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.InspectionPlan.Filter.Filter";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.InspectionPlanModel.InspectionPlanFilter.MibaInfoFilter"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.InspectionPlan.Filter.MibaInfoFilter";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.InspectionPlanModel.InspectionPlanFilter.ToleratedCharacteristicsFilter"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.InspectionPlan.Filter.ToleratedCharacteristicsFilter";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.InspectionPlanModel.InspectionPlanFilter.CharacteristicDepthFilter"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.InspectionPlan.Filter.CharacteristicDepthFilter";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.InspectionPlanModel.InspectionPlanFilter.OverlayEntityFilter"] = "Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.InspectionPlan.Filter.OverlayEntityFilter";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Data.Qdb.InspectionPlanModel.InspectionPlanEntityComparer"] = "InspectionPlan:Zenlelio.WELVIREL.PiWeb.InspectionPlan.InspectionPlanEntityComparer";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.InteractiveElements.InteractiveButtonElement"] = "Elements.Interactive:Zenlelio.WELVIREL.NGPS.Element.InteractiveElements.InteractiveButtonElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.InteractiveElements.InteractiveCheckBoxElement"] = "Elements.Interactive:Zenlelio.WELVIREL.NGPS.Element.InteractiveElements.InteractiveCheckBoxElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.InteractiveElements.InteractiveInkCanvasElement"] = "Elements.Interactive:Zenlelio.WELVIREL.NGPS.Element.InteractiveElements.InteractiveInkCanvasElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.InteractiveElements.InteractiveRadioButtonElement"] = "Elements.Interactive:Zenlelio.WELVIREL.NGPS.Element.InteractiveElements.InteractiveRadioButtonElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.InteractiveElements.InteractiveTextElement"] = "Elements.Interactive:Zenlelio.WELVIREL.NGPS.Element.InteractiveElements.InteractiveTextElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.InteractiveElements.InteractiveMibaImage.InteractiveMibaImageElement"] = "Elements.Interactive:Zenlelio.WELVIREL.NGPS.Element.InteractiveElements.InteractiveMibaImage.InteractiveMibaImageElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.InteractiveElements.CadDeviationAnalysis.CadDeviationAnalysisElement"] = "Elements.Interactive:Zenlelio.WELVIREL.NGPS.Element.InteractiveElements.CadDeviationAnalysis.CadDeviationAnalysisElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.InteractiveElements.MeasurementInputElement"] = "Elements.Interactive:Zenlelio.WELVIREL.NGPS.Element.InteractiveElements.MeasurementInputElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.HyperRef.Action.InteractiveTextElementExportHyperRefAction"] = "Elements.Interactive:Zenlelio.WELVIREL.NGPS.HyperRef.Action.InteractiveTextElementExportHyperRefAction";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.HyperRef.Action.InteractiveTextElementFileContentCache"] = "Elements.Interactive:Zenlelio.WELVIREL.NGPS.HyperRef.Action.InteractiveTextElementFileContentCache";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.HyperRef.Action.InteractiveTextElementHyperRefAction"] = "Elements.Interactive:Zenlelio.WELVIREL.NGPS.HyperRef.Action.InteractiveTextElementHyperRefAction";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.HyperRef.Action.InteractiveTextElementImportHyperRefAction"] = "Elements.Interactive:Zenlelio.WELVIREL.NGPS.HyperRef.Action.InteractiveTextElementImportHyperRefAction";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.ManualMeasurementInput.BobeBoxMeasureDevice"] = "Elements.MeasurementInput:Zenlelio.WELVIREL.NGPS.ManualMeasurementInput.BobeBoxMeasureDevice";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.ManualMeasurementInput.IBRitBoxMeasureDevice"] = "Elements.MeasurementInput:Zenlelio.WELVIREL.NGPS.ManualMeasurementInput.IbritBoxMeasureDevice";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.ManualMeasurementInput.ScriptBoxMeasureDevice"] = "Elements.MeasurementInput:Zenlelio.WELVIREL.NGPS.ManualMeasurementInput.ScriptBoxMeasureDevice";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.ManualMeasurementInput.SteinwaldBoxMeasureDevice"] = "Elements.MeasurementInput:Zenlelio.WELVIREL.NGPS.ManualMeasurementInput.SteinwaldBoxMeasureDevice";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.ManualMeasurementInput.SylvacMeasureDevice"] = "Elements.MeasurementInput:Zenlelio.WELVIREL.NGPS.ManualMeasurementInput.SylvacMeasureDevice";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.ManualMeasurementInput.MeasureDeviceList"] = "Elements.MeasurementInput:Zenlelio.WELVIREL.NGPS.ManualMeasurementInput.MeasureDeviceList";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.ManualMeasurementInput.EliasMeasureDevice"] = "Elements.MeasurementInput:Zenlelio.WELVIREL.NGPS.ManualMeasurementInput.EliasMeasureDevice";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.ScriptedPlot.CustomPlotElement"] = "Elements.ScriptedPlot:Zenlelio.WELVIREL.NGPS.Element.ScriptedPlot.CustomPlotElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Defect.DefectImageElement"] = "Elements.Defect:Zenlelio.WELVIREL.NGPS.Element.Defect.DefectImageElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Defect.DefectTableElement"] = "Elements.Defect:Zenlelio.WELVIREL.NGPS.Element.Defect.DefectTableElement";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Defect.ColorProvider.ThreeColorScaleDefectColorProvider"] = "Elements.Defect:Zenlelio.WELVIREL.NGPS.Element.Defect.ColorProvider.ThreeColorScaleDefectColorProvider";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Defect.ColorProvider.DefaultDefectColorProvider"] = "Elements.Defect:Zenlelio.WELVIREL.NGPS.Element.Defect.ColorProvider.DefaultDefectColorProvider";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Defect.ColorProvider.ColorSchemeDefectColorProvider"] = "Elements.Defect:Zenlelio.WELVIREL.NGPS.Element.Defect.ColorProvider.ColorSchemeDefectColorProvider";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.KpiPlot.KpiPlotElement"] = "Elements.KpiPlot:Zenlelio.WELVIREL.NGPS.Element.KpiPlot.KpiPlotElement";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.Label.ConditionTargetFormat"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.Label.Conditions.ConditionTargetFormat";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.Label.BooleanLabelDataCondition"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.Label.Conditions.BooleanLabelDataCondition";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.Label.DefaultLabelDataConditions+ContainsLabelDataCondition"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.Label.Conditions.DefaultLabelDataConditions+ContainsLabelDataCondition";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.Label.DefaultLabelDataConditions+EqualsLabelDataCondition"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.Label.Conditions.DefaultLabelDataConditions+EqualsLabelDataCondition";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.Label.DefaultLabelDataConditions+EqualsStringLabelDataCondition"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.Label.Conditions.DefaultLabelDataConditions+EqualsStringLabelDataCondition";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.Label.DefaultLabelDataConditions+GreaterThanLabelDataCondition"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.Label.Conditions.DefaultLabelDataConditions+GreaterThanLabelDataCondition";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.Label.DefaultLabelDataConditions+GreaterThanOrEqualLabelDataCondition"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.Label.Conditions.DefaultLabelDataConditions+GreaterThanOrEqualLabelDataCondition";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.Label.DefaultLabelDataConditions+HasValueLabelDataCondition"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.Label.Conditions.DefaultLabelDataConditions+HasValueLabelDataCondition";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.Label.DefaultLabelDataConditions+InBetweenLabelDataCondition"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.Label.Conditions.DefaultLabelDataConditions+InBetweenLabelDataCondition";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.Label.DefaultLabelDataConditions+LessThanLabelDataCondition"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.Label.Conditions.DefaultLabelDataConditions+LessThanLabelDataCondition";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.Label.DefaultLabelDataConditions+LessThanOrEqualLabelDataCondition"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.Label.Conditions.DefaultLabelDataConditions+LessThanOrEqualLabelDataCondition";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.Label.DefaultLabelDataConditions+NotEqualsLabelDataCondition"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.Label.Conditions.DefaultLabelDataConditions+NotEqualsLabelDataCondition";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.Label.DefaultLabelDataConditions+NotEqualsStringLabelDataCondition"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.Label.Conditions.DefaultLabelDataConditions+NotEqualsStringLabelDataCondition";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.Label.DefaultLabelDataConditions+NotInBetweenLabelDataCondition"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.Label.Conditions.DefaultLabelDataConditions+NotInBetweenLabelDataCondition";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.Label.LabelDataFormatter"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.Label.Formatting.LabelDataFormatter";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.Label.StringLabelDataFormatter"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.Label.Formatting.StringLabelDataFormatter";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.Label.DateLabelDataFormatter"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.Label.Formatting.DateLabelDataFormatter";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Element.Label.FloatLabelDataFormatter"] = "Framework:Zenlelio.WELVIREL.NGPS.Element.Label.Formatting.FloatLabelDataFormatter";
			TypeMapping["Framework:Zenlelio.WELVIREL.NGPS.Layout.Layout"] = "Framework:Zenlelio.WELVIREL.NGPS.Layout.DefaultLayoutDefinition";
			TypeMapping["Framework.Layouts:Zenlelio.WELVIREL.NGPS.Layout.AdjustingGridLayout"] = "Framework.Layouts:Zenlelio.WELVIREL.NGPS.Layout.AdjustingGridLayoutDefinition";
			TypeMapping["Framework.Layouts:Zenlelio.WELVIREL.NGPS.Layout.ConstrainedAdjustingGridLayout"] = "Framework.Layouts:Zenlelio.WELVIREL.NGPS.Layout.ConstrainedAdjustingGridLayoutDefinition";
			TypeMapping["Framework.Layouts:Zenlelio.WELVIREL.NGPS.Layout.GridLayout"] = "Framework.Layouts:Zenlelio.WELVIREL.NGPS.Layout.GridLayoutDefinition";
			TypeMapping["Framework.Layouts:Zenlelio.WELVIREL.NGPS.Layout.HorizontalFlowLayout"] = "Framework.Layouts:Zenlelio.WELVIREL.NGPS.Layout.HorizontalFlowLayoutDefinition";
			TypeMapping["Framework.Layouts:Zenlelio.WELVIREL.NGPS.Layout.MibaLayout"] = "Framework.Layouts:Zenlelio.WELVIREL.NGPS.Layout.MibaLayoutDefinition";
			TypeMapping["Framework.Layouts:Zenlelio.WELVIREL.NGPS.Layout.TableLayout"] = "Framework.Layouts:Zenlelio.WELVIREL.NGPS.Layout.TableLayoutDefinition";
			TypeMapping["Framework.Layouts:Zenlelio.WELVIREL.NGPS.Layout.VerticalFlowLayout"] = "Framework.Layouts:Zenlelio.WELVIREL.NGPS.Layout.VerticalFlowLayoutDefinition";
			TypeMapping["Framework.Layouts:Zenlelio.WELVIREL.NGPS.Layout.WrappingFlowLayout"] = "Framework.Layouts:Zenlelio.WELVIREL.NGPS.Layout.WrappingFlowLayoutDefinition";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.DefaultGridPlot.DefaultGridPlotLayout"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.DefaultGridPlot.DefaultGridPlotLayoutDefinition";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.DefaultGridPlot.GridPlotContainer+GridPlotFlowLayout"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.DefaultGridPlot.GridPlotContainer+GridPlotFlowLayoutDefinition";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Table.ColumnTableLayout"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.Table.Layout.ColumnTableLayoutDefinition";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Table.GridTableLayout"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.Table.Layout.GridTableLayoutDefinition";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Table.InvertedColumnTableLayout"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.Table.Layout.InvertedColumnTableLayoutDefinition";
			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.Table.RowTableLayout"] = "Elements:Zenlelio.WELVIREL.NGPS.Element.Table.Layout.RowTableLayoutDefinition";

			TypeMapping["Elements:Zenlelio.WELVIREL.NGPS.Element.GageRR.GageRRConfiguration"] = "Report.Framework:Zenlelio.WELVIREL.Globals.Statistics.GageRR.GageStudyConfiguration";
			TypeMapping["Framework:Zenlelio.WELVIREL.Globals.Statistics.GageRR.GageRRConfiguration"] = "Report.Framework:Zenlelio.WELVIREL.Globals.Statistics.GageRR.GageStudyConfiguration";
			TypeMapping["Report.Framework:Zenlelio.WELVIREL.Globals.Statistics.GageRR.GageRRConfiguration"] = "Report.Framework:Zenlelio.WELVIREL.Globals.Statistics.GageRR.GageStudyConfiguration";
		}

		#endregion

		/// <summary>
		/// Old full type string to newer full type string, following the "Prefix:Type.Name" form.
		/// Like the other two tables it is filled in the static constructor and then read without a
		/// lock. The code therefore relies on nothing changing it while other threads convert
		/// types.
		/// </summary>
		internal static readonly Dictionary<String, String> TypeMapping = new Dictionary<String, String>();

		/// <summary>
		/// Assembly prefix to the assembly name that is actually loaded. Consulted only by
		/// TryGetTypeInfo.
		/// </summary>
		internal static readonly Dictionary<String, String> AssemblyMapping = new Dictionary<String, String>();
		
		/// <summary>
		/// Final, already-mapped type strings for which StringToType returns null.
		/// </summary>
		internal static readonly HashSet<String> DeletedTypes = new HashSet<String>();

		/// <summary>
		/// Keyed by the type string after TypeMapping, so every legacy alias that ends on the same
		/// string shares one entry. Only successful lookups are stored. Access is guarded by
		/// TypeCacheLock.
		/// </summary>
		private static readonly Dictionary<String, Type> TypeCache = new Dictionary<String, Type>();
		/// <summary>
		/// Keyed by Type and holding the string TypeToString produced without ignoring the mapping
		/// attribute. Access is guarded by ReverseTypeCacheLock.
		/// </summary>
		private static readonly Dictionary<Type, String> ReverseTypeCache = new Dictionary<Type, String>();

		/// <summary>
		/// Separate locks let StringToType and TypeToString run at the same time. Both use the
		/// default ReaderWriterLockSlim, which does not allow recursion, so re-entering the same
		/// lock on one thread throws LockRecursionException.
		/// </summary>
		private static readonly ReaderWriterLockSlim TypeCacheLock = new ReaderWriterLockSlim();
		private static readonly ReaderWriterLockSlim ReverseTypeCacheLock = new ReaderWriterLockSlim();

		/// <summary>
		/// Converts a type string to a type instance
		/// </summary>
		/// <param name="typeString">The type string.</param>
		/// <returns>
		/// The converted type instance.
		/// </returns>
		/// <exception cref="System.TypeLoadException">
		/// The type could not be loaded.
		/// </exception>
		[SuppressMessage( "Microsoft.Exceptions", "CA2201:System.IndexOutOfRangeException shouldn't be raised by user modifiable code" )]
		public static Type StringToType( String typeString )
		{
			// A null or empty string throws here rather than reaching the mapping lookups, where a
			// null key would fail inside the dictionary. For null the message shows the quoted
			// name empty.
			if ( String.IsNullOrEmpty( typeString ) )
				throw new TypeLoadException( "The type '" + typeString + "' could not be found." );

			// The whole string, assembly prefix included, is the key. Mapping runs before the
			// deleted check and before the cache lookup, so both see only the final form. A chain
			// longer than six hops throws TypeLoadException from ApplyMapping.
			typeString = ApplyMapping( TypeMapping, typeString );

			// report template contains legacy types which cannot be serialized anymore. Since we do not support loading an outdated trex
			// we return null here and log the issue in StringToTypeConverter.
			if ( DeletedTypes.Contains( typeString ) )
				return null;

			TypeCacheLock.EnterUpgradeableReadLock();

			try
			{
				// check cache first
				Type type;
				// Cache hit: the return still passes through the outer finally, which releases the
				// upgradeable lock.
				if ( TypeCache.TryGetValue( typeString, out type ) )
					return type;

				String assemblyName;
				String typeName;

				// qualified string?
				if ( TryGetTypeInfo( typeString, out assemblyName, out typeName ) )
				{
					// get assembly
					Assembly assembly;

					try
					{
						// Loads by the mapped assembly name taken from before the colon, such as
						// "Report.Elements". Any failure, whether the assembly is missing, fails
						// to load or the name is invalid, is rethrown as TypeLoadException with
						// the original as inner exception, so callers only need to catch one
						// exception type.
						assembly = AppDomain.CurrentDomain.Load( assemblyName );
					}
					catch ( Exception exception )
					{
						throw new TypeLoadException( "Unable to load type '" + typeString + "'.", exception );
					}

					// get type
					type = assembly.GetType( typeName );
				}
				else
				{
					// no, try normal resolving
					type = Type.GetType( typeString );
				}

				// Both Assembly.GetType(string) and Type.GetType(string) return null rather than
				// throwing when the type is not found, so this single check covers both paths.
				// Failed lookups are never cached, so every later call for the same string retries
				// the load.
				if ( type == null )
					throw new TypeLoadException( "The type '" + typeString + "' could not be found." );

				// Moves from upgradeable to write mode; this waits until any readers have left.
				// Writing under an exclusive lock matters because Dictionary does not support a
				// write alongside other reads.
				TypeCacheLock.EnterWriteLock();

				try
				{
					// add new entry to cache
					TypeCache[typeString] = type;
					// Returning inside the inner try still runs both finally blocks. The write
					// lock is released first, then the upgradeable lock, the reverse of the order
					// they were taken, which ReaderWriterLockSlim requires.
					return type;
				}
				finally
				{
					TypeCacheLock.ExitWriteLock();
				}
			}
			finally
			{
				// Runs on every exit path, including the deleted-type null return? No: that return
				// happens before the lock is taken. It does run on the cache hit, on the thrown
				// TypeLoadException and on the successful load.
				TypeCacheLock.ExitUpgradeableReadLock();
			}
		}

		#region method ApplyMapping

		/// <summary>
		/// Follows keys until the value is no longer a key, and returns the input unchanged if it
		/// was never a key. At most six substitutions succeed: count runs 0 to 5 before each hop,
		/// and a seventh needed hop throws. A cycle therefore throws after six hops rather than
		/// looping forever. Used for type strings in StringToType and for assembly prefixes in
		/// TryGetTypeInfo.
		/// </summary>
		private static String ApplyMapping( Dictionary<String, String> mappingTable, String value )
		{
			Int32 count = 0;
			var originalValue = value;

			// Each hop costs two lookups, ContainsKey and then the indexer. The dictionaries are
			// not changed after the static constructor, so no other thread alters them between the
			// two lookups.
			while ( mappingTable.ContainsKey( value ) )
			{
				// Example: a three-hop chain such as the one from "Layouts:…AdjustingGridLayout"
				// ends with count 3 and never reaches this check. A chain of two keys that point
				// at each other throws once count reaches 6.
				if ( count > 5 )
					throw new TypeLoadException( "Type '" + originalValue + "' could not be found! (circular type mapping)" );

				// The message in any throw uses originalValue, so it names the string the caller
				// passed in, not the point where the loop stopped.
				value = mappingTable[value];
				count++;
			}
			// Whatever string is returned here is no longer a key of the table, so applying the
			// mapping a second time gives the same result.
			return value;
		}

		#endregion

		/// <summary>
		/// Tries the type of the get serialized.
		/// </summary>
		/// <param name="typeString">The qualified type string.</param>
		/// <param name="assemblyName">Name of the assembly.</param>
		/// <param name="typeName">Name of the type.</param>
		/// <returns>If the method was successful.</returns>
		/// <exception cref="NullReferenceException">typeString is null.</exception>
		public static Boolean TryGetTypeInfo( String typeString, out String assemblyName, out String typeName )
		{
			// Splits at the first colon only. For "Elements:A.B" the assembly part is "Elements"
			// and the type part is "A.B". A null typeString throws NullReferenceException here, as
			// the documentation says.
			Int32 index = typeString.IndexOf( ':' );

			// No colon means an ordinary or assembly-qualified CLR name. StringToType then hands
			// it to Type.GetType instead.
			if ( index < 0 )
			{
				assemblyName = null;
				typeName = null;
				return false;
			}

			// Only the prefix goes through AssemblyMapping, so "Elements.Audit:X" yields
			// assemblyName "Report.Elements.Audit". A colon at position 0 gives an empty prefix,
			// which has no mapping and is returned as "".
			assemblyName = ApplyMapping( AssemblyMapping, typeString.Substring( 0, index ) );
			// Everything after the first colon, in Type.FullName form, where "+" marks a nested
			// type. This is the form Assembly.GetType expects.
			typeName = typeString.Substring( index + 1 );

			// Returns true whenever a colon exists; whether the assembly or type can actually be
			// found is checked by the caller.
			return true;
		}

		/// <summary>
		/// Converts a type instance to a type string
		/// </summary>
		/// <param name="t">The type.</param>
		/// <param name="ignoreSerializationTypeMappingAttribute">Forces creation of new type string by ignoring the SerializationTypeMappingAttribute, if available.</param>
		/// <returns>
		/// The converted type string.
		/// </returns>
		public static String TypeToString( Type t, Boolean ignoreSerializationTypeMappingAttribute = false )
		{
			// A null type yields an empty string rather than null or an exception.
			String name = "";
			if ( t != null )
			{
				ReverseTypeCacheLock.EnterUpgradeableReadLock();

				try
				{
					if ( ignoreSerializationTypeMappingAttribute || !ReverseTypeCache.TryGetValue( t, out name ) )
					{
						StringBuilder s = new StringBuilder();
						// GetName().Name is the assembly's simple name, without version, culture
						// or key. The string therefore reads like "Report.Elements:Zenlelio.…",
						// which TryGetTypeInfo can split again at the colon.
						s.Append( t.Assembly.GetName().Name ).Append( ':' );

						// inherit is false, so only an attribute declared directly on t counts;
						// one on a base class does not change the string.
						Object[] customAttributes = t.GetCustomAttributes( typeof( SerializationTypeMappingAttribute ), false );
						// The attribute is used only when exactly one is found and the caller did
						// not ask to ignore it. The written name is then the FullName of the
						// attribute's Mapping, still prefixed with t's own assembly, not the
						// assembly of the mapped name.
						if ( !ignoreSerializationTypeMappingAttribute && customAttributes.Length == 1 )
							s.Append( ( (SerializationTypeMappingAttribute) customAttributes[0] ).Mapping.FullName );
						else
							s.Append( t.FullName );

						// Taken from within the upgradeable lock. This waits for other readers to
						// leave, but not for another upgradeable holder, because only this thread
						// can hold that mode.
						ReverseTypeCacheLock.EnterWriteLock();

						try
						{
							// Assignment binds right to left. Without the flag, the string is
							// stored in ReverseTypeCache and also assigned to name. With the flag,
							// the string is returned but not cached, so a later normal call still
							// computes and caches the attribute-based form.
							name = ignoreSerializationTypeMappingAttribute ? s.ToString() : ReverseTypeCache[t] = s.ToString();
						}
						finally
						{
							ReverseTypeCacheLock.ExitWriteLock();
						}
					}
				}
				finally
				{
					// Runs whether or not the cache was hit, and after the inner finally has
					// already released the write lock.
					ReverseTypeCacheLock.ExitUpgradeableReadLock();
				}
			}

			// Either "" for a null type, a cached string, or a freshly built "Assembly:Full.Name"
			// string. StringToType does not reverse TypeMapping, so a legacy string and the string
			// produced here can name the same type.
			return name;
		}
	}
}
