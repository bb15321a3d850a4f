// Stand-in for DevExpress.XtraEditors.DXErrorProvider: the interface a grid asks a row for its
// errors through, with the error text and kind it fills in.
namespace DevExpress.XtraEditors.DXErrorProvider
{
  public enum ErrorType { None, Default, Information, Warning, Critical, User1, User2, User3 }

  public class ErrorInfo
  {
    public string ErrorText { get; set; } = string.Empty;
    public ErrorType ErrorType { get; set; } = ErrorType.None;
  }

  public interface IDXDataErrorInfo
  {
    void GetPropertyError(string propertyName, ErrorInfo info);
    void GetError(ErrorInfo info);
  }
}
