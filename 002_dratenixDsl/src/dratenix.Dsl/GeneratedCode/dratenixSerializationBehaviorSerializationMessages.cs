namespace dratenix.Dsl
{
	using Microsoft.VisualStudio.Modeling;
	using System;
	using System.Globalization;
	using System.Resources;
	using System.Xml;

	#region dratenixSerializationBehaviorSerializationMessages
	/// <summary>
	/// Helper functions for creating serialization rule based messages
	/// </summary>
	public static class dratenixSerializationBehaviorSerializationMessages
	{
		/// <summary>
		/// Returns the Resource Manager used to retrieve messages for this DomainModel.
		/// </summary>
		/// <value>Resource Manager.</value>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public static ResourceManager ResourceManager { [System.Diagnostics.DebuggerStepThrough] get { return dratenixDomainModel.SingletonResourceManager; } }

		/// <summary>
		/// Add a message to the SerializationContext about an AmbiguousSchema.
		/// </summary>
		/// <param name="serializationContext">Used to report messages against the source file.</param>
		/// <param name="reader">XmlReader to retrieve the Line & Column numbers.</param>
		/// <param name="targetNamespace">targetNamespace</param>
		/// <param name="schemaPath">schemaPath</param>
		public static void AmbiguousSchema(SerializationContext serializationContext, XmlReader reader, string targetNamespace, string schemaPath)
		{
			// Every helper here checks its arguments before anything is reported, so a bad
			// argument throws and no message is added.
			if (null == serializationContext) throw new System.ArgumentNullException("serializationContext");
			if (null == reader) throw new System.ArgumentNullException("reader");
			// An empty string is also rejected, and it throws ArgumentNullException rather than
			// ArgumentException.
			if (String.IsNullOrEmpty(targetNamespace)) throw new System.ArgumentNullException("targetNamespace");
			if (String.IsNullOrEmpty(schemaPath)) throw new System.ArgumentNullException("schemaPath");
			// The message format comes from the resource table by key. If the key is missing,
			// GetString returns null and string.Format throws ArgumentNullException. The reader is
			// cast with "as", so a reader without IXmlLineInfo yields a message with no line or
			// column.
			SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Warning, string.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("AmbiguousSchema"), targetNamespace, schemaPath), reader as IXmlLineInfo);
		}

		/// <summary>
		/// Add a message to the SerializationContext Expecting a Full Form Relationship.
		/// </summary>
		/// <param name="serializationContext">Used to report messages against the source file.</param>
		/// <param name="reader">XmlReader to retrieve the Line & Column numbers.</param>
		/// <param name="relationshipType">Relationship being handled.</param>
		public static void ExpectingFullFormRelationship(SerializationContext serializationContext, XmlReader reader, Type relationshipType)
		{
			if (null == serializationContext) throw new System.ArgumentNullException("serializationContext");
			if (null == reader) throw new System.ArgumentNullException("reader");
			if (null == relationshipType) throw new System.ArgumentNullException("relationshipType");
			// The format receives the current element name as {0} and the relationship type name
			// as {1}.
			SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Warning, string.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("ExpectingFullFormRelationship"), reader.Name, relationshipType.Name), reader as IXmlLineInfo);
		}

		/// <summary>
		/// Add a message to the SerializationContext Expecting a Short Form Relationship.
		/// </summary>
		/// <param name="serializationContext">Used to report messages against the source file.</param>
		/// <param name="reader">XmlReader to retrieve the Line & Column numbers.</param>
		/// <param name="relationshipType">Relationship being handled.</param>
		public static void ExpectingShortFormRelationship(SerializationContext serializationContext, XmlReader reader, Type relationshipType)
		{
			if (null == serializationContext) throw new System.ArgumentNullException("serializationContext");
			if (null == reader) throw new System.ArgumentNullException("reader");
			if (null == relationshipType) throw new System.ArgumentNullException("relationshipType");
			// Only the relationship type name goes into the format, as {0}. The element name is
			// not used here.
			SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Warning, string.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("ExpectingShortFormRelationship"), relationshipType.Name), reader as IXmlLineInfo);
		}

		/// <summary>
		/// Add a message to the SerializationContext about a value being ignored during Deserialization.
		/// </summary>
		/// <param name="serializationContext">Used to report messages against the source file.</param>
		/// <param name="reader">XmlReader to retrieve the Line & Column numbers.</param>
		/// <param name="propertyName">Name of the Property.</param>
		/// <param name="propertyType">System.Type of the Property.</param>
		/// <param name="value">Value of the Property.</param>
		public static void IgnoredPropertyValue(SerializationContext serializationContext, XmlReader reader, string propertyName, Type propertyType, string value)
		{
			if (null == serializationContext) throw new System.ArgumentNullException("serializationContext");
			if (null == reader) throw new System.ArgumentNullException("reader");
			if (null == propertyType) throw new System.ArgumentNullException("propertyType");
			if (String.IsNullOrEmpty(propertyName)) throw new System.ArgumentNullException("propertyName");
			// A null value is reported as the literal text "<null>" rather than rejected. Only an
			// empty propertyName throws.
			if (null == value) value = "<null>"; // A null value should have really raised an error much earlier in the system.
			// The format arguments are, in order, the value, the property name and the short type
			// name.
			SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Warning, string.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("IgnoredPropertyValue"), value, propertyName, propertyType.Name), reader as IXmlLineInfo);
		}

		/// <summary>
		/// Add a message to the SerializationContext about a missing id.
		/// </summary>
		/// <param name="serializationContext">Used to report messages against the source file.</param>
		/// <param name="reader">XmlReader to retrieve the Line & Column numbers.</param>
		/// <param name="newId">newly assigned id.</param>
		public static void MissingId(SerializationContext serializationContext, XmlReader reader, Guid newId)
		{
			if (null == serializationContext) throw new System.ArgumentNullException("serializationContext");
			if (null == reader) throw new System.ArgumentNullException("reader");
			// "D" writes the id as 32 hex digits grouped 8-4-4-4-12 with hyphens and no braces.
			SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Warning, string.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("MissingId"), newId.ToString("D", CultureInfo.CurrentCulture)), reader as IXmlLineInfo);
		}

		/// <summary>
		/// Add a message to the SerializationResult about a Moniker resolving to an element already resolved for the given link.
		/// </summary>
		/// <param name="serializationResult">Used to report messages against the result of the load.</param>
		/// <param name="moniker">moniker which can not be resolved</param>
		public static void MonikerResolvedToDuplicateLink(SerializationResult serializationResult, Moniker moniker)
		{
			if (null == serializationResult) throw new System.ArgumentNullException("serializationResult");
			if (null == moniker) throw new System.ArgumentNullException("moniker");
			// This is reported against the result, not a context. The location, line and column
			// come from the moniker, because no reader is involved during moniker resolution. The
			// severity is only a warning.
			SerializationUtilities.AddMessage(serializationResult, moniker.Location, SerializationMessageKind.Warning, string.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("MonikerResolvedToDuplicateLink"), moniker.MonikerName), moniker.Line, moniker.Column);
		}

		/// <summary>
		/// Add a message to the SerializationContext about No Schema for a target Namespace.
		/// </summary>
		/// <param name="serializationContext">Used to report messages against the source file.</param>
		/// <param name="reader">XmlReader to retrieve the Line & Column numbers.</param>
		/// <param name="targetNamespace">targetNamespace</param>
		public static void NoSchema(SerializationContext serializationContext, XmlReader reader, string targetNamespace)
		{
			if (null == serializationContext) throw new System.ArgumentNullException("serializationContext");
			if (null == reader) throw new System.ArgumentNullException("reader");
			if (String.IsNullOrEmpty(targetNamespace)) throw new System.ArgumentNullException("targetNamespace");
			SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Warning, string.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("NoSchema"), targetNamespace), reader as IXmlLineInfo);
		}

		/// <summary>
		/// Add a message to the SerializationContext about a SchemaValidationError.
		/// </summary>
		/// <param name="serializationContext">Used to report messages against the source file.</param>
		/// <param name="reader">XmlReader to retrieve the Line & Column numbers.</param>
		/// <param name="message">The SchemaValidationError message.</param>
		public static void SchemaValidationError(SerializationContext serializationContext, XmlReader reader, string message)
		{
			if (null == serializationContext) throw new System.ArgumentNullException("serializationContext");
			if (null == reader) throw new System.ArgumentNullException("reader");
			if (String.IsNullOrEmpty(message)) throw new System.ArgumentNullException("message");
			// The message is used as given, with no resource lookup or formatting.
			SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Warning, message, reader as IXmlLineInfo);
		}

		/// <summary>
		/// Add a message to the SerializationContext about an UnexpectedXmlElement.
		/// </summary>
		/// <param name="serializationContext">Used to report messages against the source file.</param>
		/// <param name="reader">XmlReader to retrieve the Line & Column numbers.</param>
		public static void UnexpectedXmlElement(SerializationContext serializationContext, XmlReader reader)
		{
			if (null == serializationContext) throw new System.ArgumentNullException("serializationContext");
			if (null == reader) throw new System.ArgumentNullException("reader");
			// reader.Name is the element the reader is positioned on when this is called.
			SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Warning, string.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("UnexpectedXmlElement"), reader.Name), reader as IXmlLineInfo);
		}

		/// <summary>
		/// Add a message to the SerializationContext about an ambiguous change where the moniker can resolve to two different elements.
		/// </summary>
		/// <param name="serializationContext">SerializationContext being used to report messages against the source data.</param>
		/// <param name="moniker">moniker which can not be resolved</param>
		/// <param name="element1">first element the moniker can resolve to.</param>
		/// <param name="element2">second element the moniker can resolve to.</param>
		public static void AmbiguousMoniker(SerializationContext serializationContext, string moniker, ModelElement element1, ModelElement element2)
		{
			if (null == serializationContext) throw new System.ArgumentNullException("serializationContext");
			if (null == moniker) throw new System.ArgumentNullException("moniker");
			if (null == element1) throw new System.ArgumentNullException("element1");
			if (null == element2) throw new System.ArgumentNullException("element2");
			// This is an Error with no line information, because only the moniker text and the two
			// elements are known here. Both elements are described with GetElementName.
			SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Error, string.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("AmbiguousMoniker"), moniker, SerializationUtilities.GetElementName(element1), SerializationUtilities.GetElementName(element2)), (IXmlLineInfo)null);
		}

		/// <summary>
		/// Add a message to the SerializationContext about a not monikerizable ModelElement.
		/// </summary>
		/// <param name="serializationContext">Used to report messages against the source file.</param>
		/// <param name="domainClassName">Name of DomainClass.</param>
		public static void CannotMonikerizeElement(SerializationContext serializationContext, string domainClassName)
		{
			if (null == serializationContext) throw new System.ArgumentNullException("serializationContext");
			if (String.IsNullOrEmpty(domainClassName)) throw new System.ArgumentNullException("domainClassName");
			// This is written to the context's Result with no location and with line and column
			// both 0, so it carries no file position.
			SerializationUtilities.AddMessage(serializationContext.Result, (string)null, SerializationMessageKind.Error, string.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("CannotMonikerizeElement"), domainClassName), 0, 0);
		}

		/// <summary>
		/// Add a message to the SerializationContext about a Dangling Relationship.
		/// </summary>
		/// <param name="serializationContext">Used to report messages against the source file.</param>
		/// <param name="reader">XmlReader to retrieve the Line & Column numbers.</param>
		/// <param name="relationshipType">Name of Relationship.</param>
		public static void DanglingRelationship(SerializationContext serializationContext, XmlReader reader, string relationshipType)
		{
			if (null == serializationContext) throw new System.ArgumentNullException("serializationContext");
			if (null == reader) throw new System.ArgumentNullException("reader");
			if (String.IsNullOrEmpty(relationshipType)) throw new System.ArgumentNullException("relationshipType");
			// Unlike the warnings above, a dangling relationship is reported as an Error.
			SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Error, string.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("DanglingRelationship"), relationshipType), reader as IXmlLineInfo);
		}

		/// <summary>
		/// Add a message to the SerializationContext about an Invalid Property Value.
		/// </summary>
		/// <param name="serializationContext">Used to report messages against the source file.</param>
		/// <param name="reader">XmlReader to retrieve the Line & Column numbers.</param>
		/// <param name="propertyName">Name of the Property.</param>
		/// <param name="propertyType">System.Type of the Property.</param>
		/// <param name="value">Value of the Property.</param>
		public static void InvalidPropertyValue(SerializationContext serializationContext, XmlReader reader, string propertyName, Type propertyType, string value)
		{
			if (null == serializationContext) throw new System.ArgumentNullException("serializationContext");
			if (null == reader) throw new System.ArgumentNullException("reader");
			if (null == propertyType) throw new System.ArgumentNullException("propertyType");
			if (String.IsNullOrEmpty(propertyName)) throw new System.ArgumentNullException("propertyName");
			// A null value is reported as "<null>", as for ignored values. Here the severity is
			// Error instead of Warning.
			if (null == value) value = "<null>"; // A null value should have really raised an error much earlier in the system.
			SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Error, string.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("InvalidPropertyValue"), value, propertyName, propertyType.Name), reader as IXmlLineInfo);
		}

		/// <summary>
		/// Add a message to the SerializationContext about a missing Moniker.
		/// </summary>
		/// <param name="serializationContext">Used to report messages against the source file.</param>
		/// <param name="reader">XmlReader to retrieve the Line & Column numbers.</param>
		/// <param name="monikerAttributeName">Name of Moniker.</param>
		public static void MissingMoniker(SerializationContext serializationContext, XmlReader reader, string monikerAttributeName)
		{
			if (null == serializationContext) throw new System.ArgumentNullException("serializationContext");
			if (null == reader) throw new System.ArgumentNullException("reader");
			if (String.IsNullOrEmpty(monikerAttributeName)) throw new System.ArgumentNullException("monikerAttributeName");
			// The missing attribute's name is the only format argument.
			SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Error, string.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("MissingMoniker"), monikerAttributeName), reader as IXmlLineInfo);
		}

		/// <summary>
		/// Add a message to the SerializationResult about a Moniker that can not be Resolved.
		/// </summary>
		/// <param name="serializationResult">Used to report messages against the result of the load.</param>
		/// <param name="moniker">moniker which can not be resolved</param>
		public static void UnresolvedMoniker(SerializationResult serializationResult, Moniker moniker)
		{
			if (null == serializationResult) throw new System.ArgumentNullException("serializationResult");
			if (null == moniker) throw new System.ArgumentNullException("moniker");
			// This matches the duplicate-link helper in location handling, but here the severity
			// is Error.
			SerializationUtilities.AddMessage(serializationResult, moniker.Location, SerializationMessageKind.Error, string.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("UnresolvedMoniker"), moniker.MonikerName), moniker.Line, moniker.Column);
		}

		/// <summary>
		/// Add a message to the SerializationContext about a Version Mismatch.
		/// </summary>
		/// <param name="serializationContext">Used to report messages against the source file.</param>
		/// <param name="reader">XmlReader to retrieve the Line & Column numbers.</param>
		/// <param name="expectedVersion">The expected version of the domainModel.</param>
		/// <param name="actualVersion">The actual version of the domainModel.</param>
		public static void VersionMismatch(SerializationContext serializationContext, XmlReader reader, Version expectedVersion, Version actualVersion)
		{
			if (null == serializationContext) throw new System.ArgumentNullException("serializationContext");
			if (null == reader) throw new System.ArgumentNullException("reader");
			if (null == expectedVersion) throw new System.ArgumentNullException("expectedVersion");
			if (null == actualVersion) throw new System.ArgumentNullException("actualVersion");
			// The actual version is {0} and the expected version is {1}. ToString(4) requires all
			// four version components to be set; for a version such as 1.0 it throws
			// ArgumentException.
			SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Error, string.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("VersionMismatch"), actualVersion.ToString(4), expectedVersion.ToString(4)), reader as IXmlLineInfo);
		}
	}
	#endregion // dratenixSerializationBehaviorSerializationMessages
}
