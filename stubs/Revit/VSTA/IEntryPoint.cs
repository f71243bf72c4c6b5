namespace Autodesk.Revit.VSTA
{
	public interface IEntryPoint
	{
		string AddinFolder
		{
			get;
		}

		/// <summary>
		/// The folder is passed at initialization; AddinFolder only exposes it afterwards.
		/// </summary>
		void Initialize(object obj, string addinFolder);

		void FinishInitialization();

		void OnShutdown();
	}
}
