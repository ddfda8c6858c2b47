// Part of the CAD host stand-in: the event delegates of the events the add-in attaches.
namespace SolidWorks.Interop.sldworks
{
	public delegate int DSldWorksEvents_ActiveDocChangeNotifyEventHandler();
	public delegate int DSldWorksEvents_ActiveModelDocChangeNotifyEventHandler();
	public delegate int DSldWorksEvents_DocumentLoadNotify2EventHandler(string docTitle, string docPath);
	public delegate int DSldWorksEvents_FileOpenPreNotifyEventHandler(string fileName);
	public delegate int DSldWorksEvents_FileOpenNotify2EventHandler(string fileName);
	public delegate int DSldWorksEvents_FileOpenPostNotifyEventHandler(string fileName);
	public delegate int DSldWorksEvents_FileNewPreNotifyEventHandler(int docType, string templateName);
	public delegate int DSldWorksEvents_FileNewNotify2EventHandler(object newDoc, int docType, string templateName);
	public delegate int DSldWorksEvents_CommandOpenPreNotifyEventHandler(int command, int userCommand);

	public delegate int DPartDocEvents_NewSelectionNotifyEventHandler();
	public delegate int DPartDocEvents_UndoPostNotifyEventHandler();
	public delegate int DPartDocEvents_DeleteItemNotifyEventHandler(int entityType, string itemName);
	public delegate int DPartDocEvents_DeleteItemPreNotifyEventHandler(int entityType, string itemName);
	public delegate int DPartDocEvents_SuppressionStateChangeNotifyEventHandler(Feature Feature, int NewSuppressionState, int PreviousSuppressionState, int ConfigurationOption, ref object ConfigurationNames);
	public delegate int DPartDocEvents_ActiveViewChangeNotifyEventHandler();
	public delegate int DPartDocEvents_DestroyNotify2EventHandler(int DestroyType);
	public delegate int DPartDocEvents_SaveToStorageNotifyEventHandler();
	public delegate int DPartDocEvents_LoadFromStorageNotifyEventHandler();

	public delegate int DAssemblyDocEvents_NewSelectionNotifyEventHandler();
	public delegate int DAssemblyDocEvents_UndoPostNotifyEventHandler();
	public delegate int DAssemblyDocEvents_DeleteItemNotifyEventHandler(int entityType, string itemName);
	public delegate int DAssemblyDocEvents_DeleteItemPreNotifyEventHandler(int entityType, string itemName);
	public delegate int DAssemblyDocEvents_SuppressionStateChangeNotifyEventHandler(Feature Feature, int NewSuppressionState, int PreviousSuppressionState, int ConfigurationOption, ref object ConfigurationNames);
	public delegate int DAssemblyDocEvents_ActiveViewChangeNotifyEventHandler();
	public delegate int DAssemblyDocEvents_DestroyNotify2EventHandler(int DestroyType);
	public delegate int DAssemblyDocEvents_SaveToStorageNotifyEventHandler();
	public delegate int DAssemblyDocEvents_LoadFromStorageNotifyEventHandler();
	public delegate int DAssemblyDocEvents_AddItemNotifyEventHandler(int entityType, string itemName);
	public delegate int DAssemblyDocEvents_ComponentStateChangeNotify2EventHandler(object componentModel, string CompName, short oldCompState, short newCompState);
	public delegate int DAssemblyDocEvents_ComponentStateChangeNotifyEventHandler(object componentModel, short oldCompState, short newCompState);
	public delegate int DAssemblyDocEvents_ComponentDisplayStateChangeNotifyEventHandler(object swObject);
	public delegate int DAssemblyDocEvents_ComponentVisualPropertiesChangeNotifyEventHandler(object swObject);

	public delegate int DModelViewEvents_DestroyNotify2EventHandler(int destroyType);
	public delegate int DModelViewEvents_RepaintNotifyEventHandler(int repaintType);
	public delegate int DModelViewEvents_GraphicsRenderPostNotifyEventHandler();
	public delegate int DModelViewEvents_BufferSwapNotifyEventHandler();

	public delegate int DMouseEvents_MouseMoveNotifyEventHandler(int x, int y, int WParam);
	public delegate int DMouseEvents_MouseLBtnDownNotifyEventHandler(int x, int y, int WParam);
	public delegate int DMouseEvents_MouseLBtnUpNotifyEventHandler(int x, int y, int WParam);
	public delegate int DMouseEvents_MouseMBtnDownNotifyEventHandler(int x, int y, int WParam);
	public delegate int DMouseEvents_MouseMBtnUpNotifyEventHandler(int x, int y, int WParam);
}
