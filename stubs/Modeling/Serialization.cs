// Stand-in for Microsoft's DSL Tools runtime (Microsoft.VisualStudio.Modeling): XML serialization, its directory, context, messages and monikers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;

namespace Microsoft.VisualStudio.Modeling
{
	public enum SerializationMessageKind
	{
		Info,
		Warning,
		Error
	}

	public class SerializationMessage
	{
		public SerializationMessage(SerializationMessageKind kind, string message, string location, int line, int column)
		{
			Kind = kind;
			Message = message;
			Location = location;
			Line = line;
			Column = column;
		}

		public SerializationMessageKind Kind { get; }
		public string Message { get; }
		public string Location { get; }
		public int Line { get; }
		public int Column { get; }

		public override string ToString() => string.Format(CultureInfo.CurrentCulture, "{0}({1},{2}): {3}: {4}", Location, Line, Column, Kind, Message);
	}

	public class SerializationResult : IEnumerable<SerializationMessage>
	{
		private readonly List<SerializationMessage> messages = new List<SerializationMessage>();
		private bool failed;

		public bool Failed
		{
			get => failed || messages.Any(m => m.Kind == SerializationMessageKind.Error);
			set => failed = value;
		}

		public Encoding Encoding { get; set; }

		public void AddMessage(SerializationMessage message) => messages.Add(message);

		public IEnumerator<SerializationMessage> GetEnumerator() => messages.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public class SerializationContext
	{
		public static readonly object TransactionContextKey = typeof(SerializationContext).FullName;

		public SerializationContext(DomainXmlSerializerDirectory directory, string location, SerializationResult result)
		{
			Directory = directory ?? throw new ArgumentNullException(nameof(directory));
			Location = location;
			Result = result ?? throw new ArgumentNullException(nameof(result));
		}

		public DomainXmlSerializerDirectory Directory { get; }
		public string Location { get; }
		public SerializationResult Result { get; }
		public bool WriteOptionalPropertiesWithDefaultValue { get; set; }
	}

	public class RootElementSettings
	{
		public string SchemaTargetNamespace { get; set; }
		public Version Version { get; set; }
	}

	public static class SerializationUtilities
	{
		private static void MoveToContent(XmlReader reader)
		{
			while (!reader.EOF && reader.NodeType != XmlNodeType.Element && reader.NodeType != XmlNodeType.EndElement)
			{
				reader.Read();
			}
		}

		public static void Skip(XmlReader reader)
		{
			if (!reader.EOF)
			{
				reader.Skip();
			}
			MoveToContent(reader);
		}

		public static void SkipToFirstChild(XmlReader reader)
		{
			if (!reader.IsEmptyElement)
			{
				reader.Read();
				MoveToContent(reader);
			}
		}

		public static void AddMessage(SerializationContext serializationContext, SerializationMessageKind kind, string message, IXmlLineInfo lineInfo)
		{
			AddMessage(serializationContext.Result, serializationContext.Location, kind, message, lineInfo?.LineNumber ?? 0, lineInfo?.LinePosition ?? 0);
		}

		public static void AddMessage(SerializationResult serializationResult, string location, SerializationMessageKind kind, string message, int line, int column)
		{
			serializationResult.AddMessage(new SerializationMessage(kind, message, location, line, column));
		}

		public static string GetElementName(ModelElement element)
		{
			if (element == null)
			{
				return string.Empty;
			}
			DomainPropertyInfo name = element.GetDomainClass().NameDomainProperty;
			string value = name?.GetValue(element) as string;
			return string.IsNullOrEmpty(value) ? element.Id.ToString("D", CultureInfo.CurrentCulture) : value;
		}

		public static bool TryGetValue<T>(SerializationContext serializationContext, string value, out T result)
		{
			result = default(T);
			if (value == null)
			{
				return false;
			}
			try
			{
				Type type = typeof(T);
				if (type == typeof(string))
				{
					result = (T)(object)value;
					return true;
				}
				object converted = TypeDescriptor.GetConverter(type).ConvertFromInvariantString(value);
				if (converted == null && type.IsValueType && Nullable.GetUnderlyingType(type) == null)
				{
					return false;
				}
				if (type.IsEnum && !Enum.IsDefined(type, converted))
				{
					return false;
				}
				result = (T)converted;
				return true;
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is NotSupportedException || e is OverflowException)
			{
				return false;
			}
		}

		public static string GetString<T>(SerializationContext serializationContext, T value)
		{
			if (value is bool)
			{
				return (bool)(object)value ? "true" : "false";
			}
			if (value == null)
			{
				return string.Empty;
			}
			return TypeDescriptor.GetConverter(typeof(T)).ConvertToInvariantString(value);
		}

		public static void WriteDomainModelNamespaces(DomainXmlSerializerDirectory directory, XmlWriter writer, string schemaTargetNamespace)
		{
			int i = 0;
			foreach (string ns in directory.Namespaces.Where(n => n != schemaTargetNamespace))
			{
				writer.WriteAttributeString("xmlns", "dm" + i++, null, ns);
			}
		}
	}

	public sealed class DomainXmlSerializerDirectoryEntry
	{
		public DomainXmlSerializerDirectoryEntry(Guid domainClassId, Type serializerType)
		{
			DomainClassId = domainClassId;
			SerializerType = serializerType;
		}

		public Guid DomainClassId { get; }
		public Type SerializerType { get; }
	}

	public sealed class DomainXmlSerializerNamespaceEntry
	{
		public DomainXmlSerializerNamespaceEntry(string xmlNamespace, Type domainModelType)
		{
			XmlNamespace = xmlNamespace;
		}

		public string XmlNamespace { get; }
	}

	public abstract class DomainXmlSerializationBehavior
	{
		public abstract ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> AllSerializers { get; }
		public abstract ReadOnlyCollection<DomainXmlSerializerNamespaceEntry> AllNamespaces { get; }
	}

	public class DomainXmlSerializerDirectory
	{
		private readonly Dictionary<Guid, DomainClassXmlSerializer> serializers = new Dictionary<Guid, DomainClassXmlSerializer>();
		private readonly List<string> namespaces = new List<string>();

		public DomainXmlSerializerDirectory()
		{
			AddBehavior(Diagrams.CoreDesignSurfaceSerializationBehavior.Instance);
		}

		internal IEnumerable<string> Namespaces => namespaces;

		internal IEnumerable<DomainClassXmlSerializer> Serializers => serializers.Values;

		public void AddBehavior(DomainXmlSerializationBehavior behavior)
		{
			foreach (DomainXmlSerializerDirectoryEntry entry in behavior.AllSerializers)
			{
				serializers[entry.DomainClassId] = (DomainClassXmlSerializer)Activator.CreateInstance(entry.SerializerType);
			}
			foreach (DomainXmlSerializerNamespaceEntry entry in behavior.AllNamespaces.Where(e => !namespaces.Contains(e.XmlNamespace)))
			{
				namespaces.Add(entry.XmlNamespace);
			}
		}

		public DomainClassXmlSerializer GetSerializer(Guid domainClassId)
		{
			DomainClassXmlSerializer serializer;
			return serializers.TryGetValue(domainClassId, out serializer) ? serializer : null;
		}
	}

	public abstract class DomainClassXmlSerializer
	{
		protected DomainClassXmlSerializer()
		{
		}

		public virtual string XmlTagName => string.Empty;
		public virtual string MonikerTagName => string.Empty;
		public virtual string MonikerAttributeName => string.Empty;

		public virtual void Reset()
		{
		}

		public virtual void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					ReadElements(serializationContext, element, reader);
					if (!reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						SerializationUtilities.Skip(reader);
					}
				}
			}
			SerializationUtilities.Skip(reader);
		}

		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}

		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}

		public void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer) => Write(serializationContext, element, writer, null);

		public virtual void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			writer.WriteStartElement(XmlTagName);
			WritePropertiesAsAttributes(serializationContext, element, writer);
			WriteElements(serializationContext, element, writer);
			writer.WriteEndElement();
		}

		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}

		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}

		public virtual void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			writer.WriteStartElement(MonikerTagName);
			writer.WriteAttributeString(MonikerAttributeName, relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element));
			writer.WriteEndElement();
		}

		public virtual ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return reader.NodeType == XmlNodeType.Element && reader.LocalName == XmlTagName ? CreateInstance(serializationContext, reader, partition) : null;
		}

		protected virtual ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition) => null;

		public virtual Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			return reader.NodeType == XmlNodeType.Element && reader.LocalName == MonikerTagName ? CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition) : null;
		}

		protected virtual Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition) => null;

		public virtual string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element) => element.Id.ToString("D", CultureInfo.CurrentCulture);

		public virtual string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element) => string.Empty;
	}

	public abstract class DomainRelationshipXmlSerializer : DomainClassXmlSerializer
	{
		public virtual bool SerializesId => false;
		public virtual bool UsesFullForm => false;

		public virtual ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition) => null;

		public virtual Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
		{
			return new Moniker(new MonikerKey(monikerString, Guid.Empty, domainClassId, store), store);
		}

		public virtual string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
			return serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id).CalculateQualifiedName(serializationContext.Directory, targetElement);
		}
	}

	public class MonikerKey
	{
		public MonikerKey(string monikerName, Guid domainRelationshipId, Guid domainClassId, Store store)
		{
			MonikerName = monikerName;
			DomainClassId = domainClassId;
			DomainModelId = store.DomainDataDirectory.FindDomainClass(domainClassId)?.DomainModel.Id ?? Guid.Empty;
		}

		public string MonikerName { get; }
		public Guid DomainClassId { get; }
		public Guid DomainModelId { get; }
	}

	public class Moniker
	{
		public Moniker(MonikerKey key, Store store)
		{
			Key = key ?? throw new ArgumentNullException(nameof(key));
		}

		public MonikerKey Key { get; }
		public string MonikerName => Key.MonikerName;
		public string Location { get; set; }
		public int Line { get; set; }
		public int Column { get; set; }
		internal DomainRoleInfo Role { get; set; }

		public override string ToString() => MonikerName;
	}

	public interface IMonikerResolver
	{
		ModelElement ResolveMoniker(Moniker moniker);
	}

	public class AmbiguousMonikerException : Exception
	{
		public AmbiguousMonikerException(string moniker, ModelElement element) : base("Ambiguous moniker " + moniker)
		{
			Moniker = moniker;
			Element = element;
		}

		public string Moniker { get; }
		public ModelElement Element { get; }
	}

	public class SimpleMonikerResolver : IMonikerResolver
	{
		private readonly Dictionary<string, List<ModelElement>> index = new Dictionary<string, List<ModelElement>>(StringComparer.Ordinal);
		private DomainXmlSerializerDirectory contextDirectory;
		private SerializationContext context;

		public SimpleMonikerResolver(Store store)
		{
			Store = store ?? throw new ArgumentNullException(nameof(store));
		}

		public Store Store { get; }
		protected bool IsDisposed => Store.Disposed;

		public static bool IsFullyQualified(string moniker) => !string.IsNullOrEmpty(moniker) && moniker[0] == '/';

		protected internal virtual bool CanBeMonikerized(DomainClassInfo domainClassInfo)
		{
			return contextDirectory != null && !string.IsNullOrEmpty(contextDirectory.GetSerializer(domainClassInfo.Id)?.MonikerTagName);
		}

		protected internal virtual string CalculateQualifiedName(ModelElement mel)
		{
			return contextDirectory?.GetSerializer(mel.GetDomainClass().Id)?.CalculateQualifiedName(contextDirectory, mel) ?? string.Empty;
		}

		protected internal virtual void OnUnresolvedMoniker(SerializationResult serializationResult, Moniker moniker)
		{
			SerializationUtilities.AddMessage(serializationResult, moniker.Location, SerializationMessageKind.Error, "Unresolved moniker " + moniker.MonikerName, moniker.Line, moniker.Column);
		}

		protected internal virtual void OnAmbiguousMoniker(SerializationContext context, string moniker, ModelElement element1, ModelElement element2)
		{
		}

		protected internal virtual void OnMonikerResolvedToDuplicateLink(SerializationResult serializationResult, Moniker moniker)
		{
		}

		protected virtual string UnresolvedMonikerExceptionMessage => "Unresolved moniker";

		public void ProcessAddedElement(ModelElement element)
		{
			DomainClassInfo domainClass = element.GetDomainClass();
			if (element.IsDeleted || !CanBeMonikerized(domainClass))
			{
				return;
			}
			string name = CalculateQualifiedName(element);
			if (string.IsNullOrEmpty(name))
			{
				return;
			}
			List<ModelElement> named;
			if (!index.TryGetValue(name, out named))
			{
				index[name] = named = new List<ModelElement>();
			}
			ModelElement clash = named.FirstOrDefault(e => e.GetDomainClass() == domainClass);
			named.Add(element);
			if (clash != null)
			{
				throw new AmbiguousMonikerException(name, clash);
			}
		}

		public void Reset() => index.Clear();

		public ModelElement ResolveMoniker(Moniker moniker)
		{
			List<ModelElement> named;
			if (!index.TryGetValue(moniker.MonikerName, out named))
			{
				return null;
			}
			List<ModelElement> matches = named.Where(e => !e.IsDeleted && e.GetDomainClass().IsDerivedFrom(moniker.Key.DomainClassId)).ToList();
			if (matches.Count > 1 && context != null)
			{
				OnAmbiguousMoniker(context, moniker.MonikerName, matches[0], matches[1]);
			}
			return matches.FirstOrDefault();
		}

		private void Index(SerializationContext serializationContext)
		{
			context = serializationContext;
			contextDirectory = serializationContext?.Directory;
			Reset();
			foreach (ModelElement element in Store.ElementDirectory.AllElements)
			{
				try
				{
					ProcessAddedElement(element);
				}
				catch (AmbiguousMonikerException)
				{
				}
			}
		}

		internal static void ResolvePending(Store store, TransactionContext transactionContext)
		{
			object value;
			transactionContext.ContextInfo.TryGetValue(SerializationContext.TransactionContextKey, out value);
			var serializationContext = value as SerializationContext;
			List<KeyValuePair<ElementLink, Moniker>> pending = store.PendingMonikers.ToList();
			store.PendingMonikers.Clear();
			var resolvers = new Dictionary<Guid, SimpleMonikerResolver>();
			foreach (KeyValuePair<ElementLink, Moniker> item in pending)
			{
				ElementLink link = item.Key;
				Moniker moniker = item.Value;
				if (link.IsDeleted)
				{
					continue;
				}
				SimpleMonikerResolver resolver;
				if (!resolvers.TryGetValue(moniker.Key.DomainModelId, out resolver))
				{
					IMonikerResolver registered;
					store.MonikerResolvers.TryGetValue(moniker.Key.DomainModelId, out registered);
					resolver = registered as SimpleMonikerResolver ?? new SimpleMonikerResolver(store);
					resolver.Index(serializationContext);
					resolvers[moniker.Key.DomainModelId] = resolver;
				}
				ModelElement player = resolver.ResolveMoniker(moniker);
				SerializationResult result = serializationContext?.Result;
				if (player == null)
				{
					if (result != null)
					{
						resolver.OnUnresolvedMoniker(result, moniker);
					}
					link.Delete();
					continue;
				}
				ModelElement other = link.GetRolePlayer(1 - moniker.Role.Index);
				if (!link.GetDomainRelationship().AllowsDuplicates && other != null
					&& other.Links.Any(l => l != link && l.GetDomainClass() == link.GetDomainClass() && l.GetRolePlayer(moniker.Role.Index) == player && l.GetRolePlayer(1 - moniker.Role.Index) == other))
				{
					if (result != null)
					{
						resolver.OnMonikerResolvedToDuplicateLink(result, moniker);
					}
					link.Delete();
					continue;
				}
				link.SetRolePlayer(moniker.Role, player);
			}
		}
	}

	public interface ISchemaResolver
	{
	}

	public interface IDomainModelSerializer
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class DomainModelSerializerAttribute : Attribute
	{
		public DomainModelSerializerAttribute(Type domainModelType, string xmlNamespace, string fileExtension)
		{
		}
	}

	public interface ISerializerLocator
	{
	}

	public class StandardSerializerLocator : ISerializerLocator
	{
		/// <summary>
		/// The export provider is ignored and the class has no members, unlike DSL Tools, whose
		/// locator uses the provider to find serializers.
		/// </summary>
		public StandardSerializerLocator(ExportProvider exportProvider)
		{
		}
	}

	public abstract class DomainModelExtensionProvider
	{
		public abstract Type ExtendedDomainModelType { get; }
		public abstract Type DomainModelType { get; }
	}

	public interface IExtensionLocator
	{
		IEnumerable<Type> GetExtendingDomainModels(Type domainModelType);
	}

	public class StandardExtensionLocator : IExtensionLocator
	{
		private readonly ExportProvider exportProvider;

		public StandardExtensionLocator(ExportProvider exportProvider)
		{
			this.exportProvider = exportProvider;
		}

		public IEnumerable<Type> GetExtendingDomainModels(Type domainModelType)
		{
			if (exportProvider == null)
			{
				return Enumerable.Empty<Type>();
			}
			return exportProvider.GetExportedValues<DomainModelExtensionProvider>().Where(p => p.ExtendedDomainModelType == domainModelType).Select(p => p.DomainModelType).ToList();
		}
	}
}
