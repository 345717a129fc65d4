namespace dratenix.Dsl
{
	#region dratenixSerializationBehavior
	/// <summary>
	/// Serialization behavior of the dratenix domain model: its serializers and its XML namespace.
	/// </summary>
	public partial class dratenixSerializationBehavior : dratenixSerializationBehaviorBase
	{
		private static dratenixSerializationBehavior instance;

		/// <summary>
		/// Singleton instance of the serialization behavior.
		/// </summary>
		public static dratenixSerializationBehavior Instance
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Built on first read of Instance; the private constructor stops code outside this
				// class from creating further instances.
				if (instance == null)
				{
					instance = new dratenixSerializationBehavior();
				}
				return instance;
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		private dratenixSerializationBehavior()
		{
		}
	}
	#endregion // dratenixSerializationBehavior
}
