/// <summary>
/// Receives what ResourceCache.loadWWW loaded, with the name it was asked for.
/// </summary>
public interface LoadEvent
{
	void loadSuccess(UnityEngine.Object _obj, string _name);
}
