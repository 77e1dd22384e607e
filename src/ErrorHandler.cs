/// <summary>
/// Singleton MonoBehaviour that gives one shared instance two parameterless message entry points.
/// </summary>
public class ErrorHandler : SingletonMonoBehaviour<ErrorHandler>
{
    public void ShowWarningMessage()
    {
        
    }
    public void ShowErrorMessage()
    {
    }
}
