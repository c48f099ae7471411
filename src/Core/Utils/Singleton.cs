namespace Assets.Code.Core.Utils
{
	public abstract class Singleton<T> where T : class, new()
	{
		private static T _instance = null;

		/// <summary>
		/// The stored instance, made with new T() on first use.
		/// </summary>
		public static T Instance
		{
			get { return _instance ?? (_instance = new T()); }
		}

		/// <summary>
		/// Each construction overwrites the stored instance, so the most recent object is kept.
		/// </summary>
		protected Singleton()
		{
			_instance = this as T;
		}
	}
}
