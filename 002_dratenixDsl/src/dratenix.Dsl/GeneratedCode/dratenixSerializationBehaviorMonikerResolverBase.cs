namespace dratenix.Dsl
{
	using Microsoft.VisualStudio.Modeling;
	using System;

	#region dratenixSerializationBehaviorMonikerResolverBase
	/// <summary>
	/// Base class for serializing and deserializing elements using language based syntax for element naming.
	/// </summary>
	public class dratenixSerializationBehaviorMonikerResolverBase : SimpleMonikerResolver
	{
		/// <summary>
		/// Set only in the constructor, which rejects null.
		/// </summary>
		private DomainXmlSerializerDirectory directory;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="store">store instance</param>
		/// <param name="directory">serializer directory</param>
		public dratenixSerializationBehaviorMonikerResolverBase(Store store, DomainXmlSerializerDirectory directory) : base(store)
		{
			// A null directory fails at construction rather than on the first lookup.
			if (null == directory)
			{
				throw new System.ArgumentNullException("directory");
			}
			this.directory = directory;
		}

		/// <summary>
		/// Determines whether moniker will identify the given domain class.
		/// </summary>
		/// <param name="domainClassInfo">Domain class behavior for the class being considered.</param>
		/// <returns>True to use a moniker, false if this class will not successfully use a moniker.</returns>
		protected override bool CanBeMonikerized(DomainClassInfo domainClassInfo)
		{

			// A disposed resolver, or missing class information, means no moniker is used for the
			// class.
			if (IsDisposed || directory == null || domainClassInfo == null) return false;

			DomainClassXmlSerializer serializer = directory.GetSerializer(domainClassInfo.Id);
			// A class is monikerized only when it has a registered serializer whose MonikerTagName
			// is non-empty.
			return (null != serializer && !string.IsNullOrEmpty(serializer.MonikerTagName));
		}

		/// <summary>
		/// Helper function to calculate a fully qualified name for a given element.  Caller must make sure the element participates in a moniker
		/// </summary>
		/// <param name="mel">element for which name should be obtained</param>
		/// <returns>name of the element, incorporating qualification names of parentage</returns>
		protected override string CalculateQualifiedName(ModelElement mel)
		{
			// The method returns an empty string instead of throwing when the resolver is disposed
			// or has no element.
			if (IsDisposed || (null == directory) || (null == mel))
			{
				return string.Empty;
			}

			string result = string.Empty;

			DomainClassXmlSerializer elementSerializer = directory.GetSerializer(mel.GetDomainClass().Id);
			if (null != elementSerializer)
			{
				// Qualification is left to the element's own serializer. If its class has no
				// serializer, the result stays empty.
				result = elementSerializer.CalculateQualifiedName(directory, mel);
			}
			return result;
		}

		/// <summary>
		/// Called when a moniker can not be resolved during a deserialization.
		/// </summary>
		/// <param name="serializationResult">object used to report deserialization issues</param>
		/// <param name="moniker">moniker which can not be resolved</param>
		protected override void OnUnresolvedMoniker(SerializationResult serializationResult, Moniker moniker)
		{
			// The message is recorded only when a result is supplied. The base method is not
			// called here.
			if (serializationResult != null)
			{
				dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.UnresolvedMoniker(serializationResult, moniker);
			}
		}

		/// <summary>
		/// Called when a moniker resolves to a <see cref="ModelElement"/> which links existed in more than once in the serialized file.
		/// </summary>
		/// <param name="serializationResult">object used to report deserialization issues</param>
		/// <param name="moniker">moniker which can not be resolved</param>
		protected override void OnMonikerResolvedToDuplicateLink(SerializationResult serializationResult, Moniker moniker)
		{
			if (serializationResult != null)
			{
				dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.MonikerResolvedToDuplicateLink(serializationResult, moniker);
			}
			// The base handling runs after the message is added, even when serializationResult is
			// null.
			base.OnMonikerResolvedToDuplicateLink(serializationResult, moniker);
		}

		/// <summary>
		/// Called when an moniker resolves to two or more <see cref="ModelElement"/> objects.
		/// </summary>
		/// <param name="context">SerializationContext being used to report messages against the source data.</param>
		/// <param name="moniker">moniker which can not be resolved</param>
		/// <param name="element1">first element the moniker can resolve to.</param>
		/// <param name="element2">second element the moniker can resolve to.</param>
		protected override void OnAmbiguousMoniker(SerializationContext context, string moniker, ModelElement element1, ModelElement element2)
		{
			if (context != null)
			{
				dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.AmbiguousMoniker(context, moniker, element1, element2);
			}
			// The base handling runs after the message is added, even when context is null.
			base.OnAmbiguousMoniker(context, moniker, element1, element2);
		}

		/// <summary>
		/// Get the message for the exception to throw when a file is not deserializable.
		/// </summary>
		/// <value>The exception message.</value>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override string UnresolvedMonikerExceptionMessage { [System.Diagnostics.DebuggerStepThrough] get { return global::dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.ResourceManager.GetString("CannotOpenDocument"); } }
	}
	#endregion // dratenixSerializationBehaviorMonikerResolverBase

	#region DSL-specific dratenixSerializationBehaviorMonikerResolver
	/// <summary>
	/// Class for serializing and deserializing elements using language based syntax for element naming.
	/// </summary>
	public class dratenixSerializationBehaviorMonikerResolver : dratenixSerializationBehaviorMonikerResolverBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="store">store instance</param>
		/// <param name="directory">serializer directory</param>
		public dratenixSerializationBehaviorMonikerResolver(Store store, DomainXmlSerializerDirectory directory) : base(store, directory)
		{
		}
	}
	#endregion // dratenixSerializationBehaviorMonikerResolver
}
