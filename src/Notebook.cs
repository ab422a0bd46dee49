/// <summary>
/// A notebook of worksheets, found by its code, with the folder that holds one subfolder a worksheet.
/// </summary>
public class Notebook {
	public string Code { get; set; }
	public string FolderLocation { get; set; }
}
