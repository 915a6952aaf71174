namespace Com
{
	/// <summary>
	/// An object that returns itself to its pool when it is done.
	/// </summary>
	public interface IPoolObject
	{
		void ReleaseObject();
	}
}
