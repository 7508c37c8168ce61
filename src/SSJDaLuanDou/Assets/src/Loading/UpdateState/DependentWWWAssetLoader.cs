/// <summary>
/// Wraps one WWWLoader as MainLoader. Completion follows its isDone, and any error value other than
/// string.Empty, null included, counts as a failure.
/// </summary>
public class DependentWWWAssetLoader
{
    public WWWLoader MainLoader;

    public bool _ContainLoadFail
    {
        get
        {
            return MainLoader.error != string.Empty;
        }
    }

    public WWWLoader GetMainAssetLoader()
    {
        return MainLoader;
    }

    public bool IsCompleted()
    {
        return MainLoader.isDone;
    }
}
