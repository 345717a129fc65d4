// Stand-in for Microsoft's DSL Tools runtime (Microsoft.VisualStudio.Modeling.Diagrams): the diagram serializers' base, which persists bounds, subjects, nesting and link ends.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>
	/// Reads and writes diagram shapes as XML. The design-surface behavior registers serializers
	/// only for the presentation-to-subject and link-to-node relationships, and lists no
	/// namespaces. ShapeElementSerializer adds two attributes: a node shape's absolute bounds and a
	/// diagram's name. It then writes child elements: the subject's moniker, a link shape's two end
	/// monikers under nodes, and nested child shapes, each written by the serializer registered for
	/// its class. Reading stops at the first child element it does not recognise. A nested shape is
	/// created by the serializer whose tag matches. A subject or end moniker becomes a new link
	/// whose missing role player is given by that moniker, and the first end read is the from end.
	/// </summary>
	public sealed class CoreDesignSurfaceSerializationBehavior : DomainXmlSerializationBehavior
	{
		public static readonly CoreDesignSurfaceSerializationBehavior Instance = new CoreDesignSurfaceSerializationBehavior();

		private CoreDesignSurfaceSerializationBehavior()
		{
		}

		public override ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> AllSerializers => new List<DomainXmlSerializerDirectoryEntry>
		{
			new DomainXmlSerializerDirectoryEntry(PresentationViewsSubject.DomainClassId, typeof(PresentationViewsSubjectSerializer)),
			new DomainXmlSerializerDirectoryEntry(LinkConnectsToNode.DomainClassId, typeof(LinkConnectsToNodeSerializer))
		}.AsReadOnly();

		public override ReadOnlyCollection<DomainXmlSerializerNamespaceEntry> AllNamespaces => new List<DomainXmlSerializerNamespaceEntry>().AsReadOnly();
	}

	public class PresentationViewsSubjectSerializer : DomainRelationshipXmlSerializer
	{
	}

	public class LinkConnectsToNodeSerializer : DomainRelationshipXmlSerializer
	{
	}

	public abstract class ShapeElementSerializer : DomainClassXmlSerializer
	{
		private const string NestedChildShapesTag = "nestedChildShapes", NodesTag = "nodes", BoundsAttribute = "absoluteBounds", NameAttribute = "name";

		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			RectangleD bounds;
			if (element is NodeShape && RectangleD.TryParse(reader.GetAttribute(BoundsAttribute), out bounds))
			{
				((NodeShape)element).AbsoluteBounds = bounds;
			}
			var diagram = element as Diagram;
			if (diagram != null && reader.GetAttribute(NameAttribute) != null)
			{
				diagram.Name = reader.GetAttribute(NameAttribute);
			}
		}

		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			if (element is NodeShape)
			{
				writer.WriteAttributeString(BoundsAttribute, ((NodeShape)element).AbsoluteBounds.ToString());
			}
			var diagram = element as Diagram;
			if (diagram != null && !string.IsNullOrEmpty(diagram.Name))
			{
				writer.WriteAttributeString(NameAttribute, diagram.Name);
			}
		}

		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
			var shape = (ShapeElement)element;
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				if (reader.LocalName == NestedChildShapesTag)
				{
					ReadChildren(serializationContext, reader, child => ReadNestedShape(serializationContext, shape, child));
				}
				else if (reader.LocalName == NodesTag && shape is BinaryLinkShape)
				{
					bool from = true;
					ReadChildren(serializationContext, reader, child =>
					{
						ReadEnd(serializationContext, (BinaryLinkShape)shape, child, from);
						from = false;
					});
				}
				else if (shape.ModelElement == null && !DomainRoleInfo.GetElementLinks<PresentationViewsSubject>(shape, PresentationViewsSubject.PresentationDomainRoleId).Any()
					&& TryReadSubject(serializationContext, shape, reader))
				{
					SerializationUtilities.Skip(reader);
				}
				else
				{
					return;
				}
			}
		}

		private static void ReadChildren(SerializationContext serializationContext, XmlReader reader, Action<XmlReader> readChild)
		{
			if (reader.IsEmptyElement)
			{
				SerializationUtilities.Skip(reader);
				return;
			}
			SerializationUtilities.SkipToFirstChild(reader);
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				readChild(reader);
			}
			SerializationUtilities.Skip(reader);
		}

		private static void ReadNestedShape(SerializationContext serializationContext, ShapeElement parent, XmlReader reader)
		{
			foreach (ShapeElementSerializer serializer in serializationContext.Directory.Serializers.OfType<ShapeElementSerializer>().Where(s => s.XmlTagName == reader.LocalName))
			{
				var child = serializer.TryCreateInstance(serializationContext, reader, parent.Partition) as ShapeElement;
				if (child != null)
				{
					parent.NestedChildShapes.Add(child);
					serializer.Read(serializationContext, child, reader);
					return;
				}
			}
			SerializationUtilities.Skip(reader);
		}

		private static void ReadEnd(SerializationContext serializationContext, BinaryLinkShape link, XmlReader reader, bool from)
		{
			foreach (ShapeElementSerializer serializer in serializationContext.Directory.Serializers.OfType<ShapeElementSerializer>().Where(s => s.MonikerTagName == reader.LocalName))
			{
				Moniker moniker = serializer.TryCreateMonikerInstance(serializationContext, reader, link, LinkConnectsToNode.DomainClassId, link.Partition);
				if (moniker != null)
				{
					var end = new LinkConnectsToNode(link.Partition, new[] { new RoleAssignment(LinkConnectsToNode.LinkDomainRoleId, link), RoleAssignment.CreatePlaceholderRoleAssignment(LinkConnectsToNode.NodesDomainRoleId) }, null) { IsFrom = from };
					DomainRoleInfo.SetRolePlayerMoniker(end, LinkConnectsToNode.NodesDomainRoleId, moniker);
					break;
				}
			}
			SerializationUtilities.Skip(reader);
		}

		private static bool TryReadSubject(SerializationContext serializationContext, ShapeElement shape, XmlReader reader)
		{
			foreach (DomainClassXmlSerializer serializer in serializationContext.Directory.Serializers.Where(s => !(s is ShapeElementSerializer) && s.MonikerTagName == reader.LocalName))
			{
				Moniker moniker = serializer.TryCreateMonikerInstance(serializationContext, reader, shape, PresentationViewsSubject.DomainClassId, shape.Partition);
				if (moniker != null)
				{
					var link = new PresentationViewsSubject(shape.Partition, new[] { RoleAssignment.CreatePlaceholderRoleAssignment(PresentationViewsSubject.SubjectDomainRoleId), new RoleAssignment(PresentationViewsSubject.PresentationDomainRoleId, shape) }, null);
					DomainRoleInfo.SetRolePlayerMoniker(link, PresentationViewsSubject.SubjectDomainRoleId, moniker);
					return true;
				}
			}
			return false;
		}

		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			var shape = (ShapeElement)element;
			DomainXmlSerializerDirectory directory = serializationContext.Directory;
			ModelElement subject = shape.ModelElement;
			DomainClassXmlSerializer subjectSerializer = subject == null ? null : directory.GetSerializer(subject.GetDomainClass().Id);
			if (subjectSerializer != null && !string.IsNullOrEmpty(subjectSerializer.MonikerTagName))
			{
				subjectSerializer.WriteMoniker(serializationContext, subject, writer, shape, (DomainRelationshipXmlSerializer)directory.GetSerializer(PresentationViewsSubject.DomainClassId));
			}
			var link = shape as BinaryLinkShape;
			if (link != null && link.FromShape != null && link.ToShape != null)
			{
				writer.WriteStartElement(NodesTag);
				foreach (NodeShape node in new[] { link.FromShape, link.ToShape })
				{
					directory.GetSerializer(node.GetDomainClass().Id)?.WriteMoniker(serializationContext, node, writer, link, (DomainRelationshipXmlSerializer)directory.GetSerializer(LinkConnectsToNode.DomainClassId));
				}
				writer.WriteEndElement();
			}
			List<ShapeElement> children = shape.NestedChildShapes.Where(c => directory.GetSerializer(c.GetDomainClass().Id) != null).ToList();
			if (children.Count > 0 && !serializationContext.Result.Failed)
			{
				writer.WriteStartElement(NestedChildShapesTag);
				foreach (ShapeElement child in children)
				{
					directory.GetSerializer(child.GetDomainClass().Id).Write(serializationContext, child, writer);
				}
				writer.WriteEndElement();
			}
		}
	}

	public abstract class NodeShapeSerializer : ShapeElementSerializer
	{
	}

	public abstract class CompartmentShapeSerializer : NodeShapeSerializer
	{
	}

	public abstract class DiagramSerializer : NodeShapeSerializer
	{
	}

	public abstract class BinaryLinkShapeSerializer : ShapeElementSerializer
	{
	}
}
