namespace GaldeLio.FamilyExporter
{
    /// <summary>The answers to Revit's "family already exists" dialog (Variables.overwriteExistingParameters).</summary>
    public enum OverwriteOptions
    {
        FamiliesandParameters = 1001,
        OverwriteandDoNotOverWriteParameters = 1002
    }
}
