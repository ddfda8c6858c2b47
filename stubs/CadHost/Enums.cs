// Part of the CAD host stand-in: the host's constants, spelled as the add-in uses them.
using System;

namespace SolidWorks.Interop.swconst
{
	public enum swDocumentTypes_e { swDocNONE, swDocPART, swDocASSEMBLY, swDocDRAWING, swDocSDM, swDocLAYOUT, swDocIMPORTED_PART, swDocIMPORTED_ASSEMBLY }
	[Flags] public enum swCommandItemType_e { swMenuItem = 1, swToolbarItem = 2 }
	public enum swCommandTabButtonTextDisplayStyle_e { swCommandTabButton_TextHorizontal = 1, swCommandTabButton_TextBelow = 2 }
	/// <summary>
	/// Faces are 1 here and the rest follow on by one, but in SolidWorks swSelFACES is 2 and the
	/// other members have their own values.
	/// </summary>
	public enum swSelectType_e { swSelFACES = 1, swSelDATUMPLANES, swSelAXES, swSelSKETCHES, swSelSKETCHSEGS, swSelSKETCHPOINTS, swSelEXTSKETCHSEGS, swSelBODYFEATURES, swSelCOORDSYS }
	public enum swSketchSegments_e { swSketchLINE, swSketchARC, swSketchSPLINE }
	/// <summary>
	/// Integer is 0 and Double is 1 here, but SolidWorks has a String member at 0, Integer at 1 and
	/// Double at 2.
	/// </summary>
	public enum swMacroFeatureParamType_e { swMacroFeatureParamTypeInteger, swMacroFeatureParamTypeDouble }
	public enum swMoveLocation_e { swMoveToEnd = 1 }
	public enum swObjectEquality { swObjectNotSame, swObjectSame }
	public enum swUserPreferenceIntegerValue_e { swUnitsLinear = 1, swUnitSystem }
	public enum swUserPreferenceOption_e { swDetailingNoOptionSpecified }
	// Type only: values 0-10 in the add-in's length unit table (0 = millimetre), 1-5 in its unit system table (5 = MMGS).
	public enum swLengthUnit_e { }
	public enum swUnitSystem_e { }
	public enum swNotifyEntityType_e { swNotifyComponent = 1, swNotifyFeature }
	public enum swFeatureSuppressionAction_e { swSuppressFeature, swUnSuppressFeature }
	public enum swComponentSuppressionState_e { swComponentResolved = 2 }
	public enum swDestroyNotifyType_e { swDestroyNotifyDestroy, swDestroyNotifyHidden }
	public enum swBodyType_e { swAllBodies = -1 }
	public enum swManipulatorType_e { swDragArrowManipulator = 1 }
	public enum swReferenceEntityType_e { swReferenceEntity_Plane = 1, swReferenceEntity_Face }
	[Flags] public enum swPropertyManagerPageOptions_e { swPropertyManagerOptions_OkayButton = 1, swPropertyManagerOptions_CancelButton = 2, swPropertyManagerOptions_LockedPage = 4 }
	public enum swPropertyManagerPageStatus_e { swPropertyManagerPage_Okay }
	public enum swPropertyManagerPageButtonTypes_e { swPropertyManagerPageButton_Cancel = 2 }
	[Flags] public enum swAddControlOptions_e { swControlOptions_Enabled = 1, swControlOptions_Visible = 2, swControlOptions_SmallGapAbove = 4 }
	public enum swPropertyManagerPageControlType_e { swControlType_WindowFromHandle = 1, swControlType_Selectionbox }
	public enum swPropertyManagerPageControlLeftAlign_e { swControlAlign_LeftEdge }
	public enum swPropertyManagerPageCloseReasons_e { swPropertyManagerPageClose_Okay = 1, swPropertyManagerPageClose_Cancel }
}
