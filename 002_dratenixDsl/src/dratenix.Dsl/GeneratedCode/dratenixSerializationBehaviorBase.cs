/*
 * Tells the modeling framework's XML serialization which serializer class reads and writes each
 * domain class of this model, and which XML namespace belongs to the model. Both tables are built
 * on first read of AllSerializers or AllNamespaces. They are kept in static fields, so all
 * instances and subclasses share them. A subclass can add serializers by overriding
 * CustomSerializerTypes, but only the override seen on the first read of AllSerializers counts,
 * since later reads return the cached list.
 */
namespace dratenix.Dsl
{
	using Microsoft.VisualStudio.Modeling;
	using System.Collections.Generic;

	#region dratenixSerializationBehaviorBase
	/// <summary>
	/// Serialization behavior base implementation
	/// </summary>
	public abstract class dratenixSerializationBehaviorBase : DomainXmlSerializationBehavior
	{
		/// <summary>
		/// Namespace for the current domain model.
		/// </summary>
		public const string DomainModelXmlNamespace = @"http://www.brasatix.com/dsltools/PersistentObjects";

		/// <summary>
		/// Cached directory of domain class id to serializer type pairs, shared across all
		/// instances; it stays null until AllSerializers first runs.
		/// </summary>
		private static List<DomainXmlSerializerDirectoryEntry> dratenixSerializationBehaviorSerializerTypes;
		/// <summary>
		/// Cached namespace table, shared across all instances; it stays null until AllNamespaces
		/// first runs.
		/// </summary>
		private static List<DomainXmlSerializerNamespaceEntry> dratenixSerializationBehaviorNamespaceEntries;

		/// <summary>
		/// Constructor
		/// </summary>
		protected dratenixSerializationBehaviorBase()
		{
		}

		/// <summary>
		/// Serializers contributed in addition to the generated ones.
		/// </summary>
		/// <value>Custom serializer entries, or null when there are none.</value>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected virtual System.Collections.ObjectModel.ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> CustomSerializerTypes
		{
			// The debugger steps over this getter rather than into it.
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Null means there are no extra serializers; AllSerializers treats it the same as
				// an empty collection.
				return null;
			}
		}

		/// <summary>
		/// Retrieves all serializers in current model and referenced models
		/// </summary>
		/// <value>An array on DomainXmlSerializerRegistrationEntry items</value>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public override System.Collections.ObjectModel.ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> AllSerializers
		{
			// Builds the directory once and returns it on every read after that; a change to
			// CustomSerializerTypes after the first read has no effect.
			get
			{
				// The null check is the only signal that the list has not been built yet, so the
				// additions below run once per process.
				if (dratenixSerializationBehaviorSerializerTypes == null)
				{
					// The virtual property is read a single time here, so its entries are captured
					// at build time.
					System.Collections.ObjectModel.ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> custom = this.CustomSerializerTypes;
					// A null custom collection counts as zero, which keeps AddRange below from
					// ever receiving null.
					int customCount = (null != custom) ? custom.Count : 0;
					// Capacity is sized exactly: 26 generated entries plus the custom ones. For
					// example, 3 custom entries give a capacity of 29, and the list fills it
					// without growing.
					dratenixSerializationBehaviorSerializerTypes = new List<DomainXmlSerializerDirectoryEntry>(26 + customCount);
					// Each entry pairs a domain class's DomainClassId with the serializer type
					// that handles it, covering model elements, relationships, shapes, connectors
					// and the diagram.
					dratenixSerializationBehaviorSerializerTypes.Add(new DomainXmlSerializerDirectoryEntry(dratenix.Dsl.NamedElement.DomainClassId, typeof(dratenix.Dsl.NamedElementSerializer)));
					dratenixSerializationBehaviorSerializerTypes.Add(new DomainXmlSerializerDirectoryEntry(dratenix.Dsl.PersistentObjectModel.DomainClassId, typeof(dratenix.Dsl.PersistentObjectModelSerializer)));
					dratenixSerializationBehaviorSerializerTypes.Add(new DomainXmlSerializerDirectoryEntry(dratenix.Dsl.PersistentObject.DomainClassId, typeof(dratenix.Dsl.PersistentObjectSerializer)));
					dratenixSerializationBehaviorSerializerTypes.Add(new DomainXmlSerializerDirectoryEntry(dratenix.Dsl.Property.DomainClassId, typeof(dratenix.Dsl.PropertySerializer)));
					dratenixSerializationBehaviorSerializerTypes.Add(new DomainXmlSerializerDirectoryEntry(dratenix.Dsl.Comment.DomainClassId, typeof(dratenix.Dsl.CommentSerializer)));
					dratenixSerializationBehaviorSerializerTypes.Add(new DomainXmlSerializerDirectoryEntry(dratenix.Dsl.Method.DomainClassId, typeof(dratenix.Dsl.MethodSerializer)));
					dratenixSerializationBehaviorSerializerTypes.Add(new DomainXmlSerializerDirectoryEntry(dratenix.Dsl.PersistentObjectBase.DomainClassId, typeof(dratenix.Dsl.PersistentObjectBaseSerializer)));
					dratenixSerializationBehaviorSerializerTypes.Add(new DomainXmlSerializerDirectoryEntry(dratenix.Dsl.PersistentRootObject.DomainClassId, typeof(dratenix.Dsl.PersistentRootObjectSerializer)));
					dratenixSerializationBehaviorSerializerTypes.Add(new DomainXmlSerializerDirectoryEntry(dratenix.Dsl.Association.DomainClassId, typeof(dratenix.Dsl.AssociationSerializer)));
					dratenixSerializationBehaviorSerializerTypes.Add(new DomainXmlSerializerDirectoryEntry(dratenix.Dsl.PersistentObjectModelHasComments.DomainClassId, typeof(dratenix.Dsl.PersistentObjectModelHasCommentsSerializer)));
					dratenixSerializationBehaviorSerializerTypes.Add(new DomainXmlSerializerDirectoryEntry(dratenix.Dsl.Generalization.DomainClassId, typeof(dratenix.Dsl.GeneralizationSerializer)));
					dratenixSerializationBehaviorSerializerTypes.Add(new DomainXmlSerializerDirectoryEntry(dratenix.Dsl.CommentsReferencePersistentObjectBases.DomainClassId, typeof(dratenix.Dsl.CommentsReferencePersistentObjectBasesSerializer)));
					dratenixSerializationBehaviorSerializerTypes.Add(new DomainXmlSerializerDirectoryEntry(dratenix.Dsl.PersistentObjectModelHasPersistentObjects.DomainClassId, typeof(dratenix.Dsl.PersistentObjectModelHasPersistentObjectsSerializer)));
					dratenixSerializationBehaviorSerializerTypes.Add(new DomainXmlSerializerDirectoryEntry(dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.DomainClassId, typeof(dratenix.Dsl.PersistentObjectModelHasPersistentRootObjectSerializer)));
					dratenixSerializationBehaviorSerializerTypes.Add(new DomainXmlSerializerDirectoryEntry(dratenix.Dsl.PersistentObjectBaseHasProperties.DomainClassId, typeof(dratenix.Dsl.PersistentObjectBaseHasPropertiesSerializer)));
					dratenixSerializationBehaviorSerializerTypes.Add(new DomainXmlSerializerDirectoryEntry(dratenix.Dsl.PersistentObjectBaseHasMethods.DomainClassId, typeof(dratenix.Dsl.PersistentObjectBaseHasMethodsSerializer)));
					dratenixSerializationBehaviorSerializerTypes.Add(new DomainXmlSerializerDirectoryEntry(dratenix.Dsl.PersistentRelation.DomainClassId, typeof(dratenix.Dsl.PersistentRelationSerializer)));
					dratenixSerializationBehaviorSerializerTypes.Add(new DomainXmlSerializerDirectoryEntry(dratenix.Dsl.Containment.DomainClassId, typeof(dratenix.Dsl.ContainmentSerializer)));
					dratenixSerializationBehaviorSerializerTypes.Add(new DomainXmlSerializerDirectoryEntry(dratenix.Dsl.PersistentObjectShape.DomainClassId, typeof(dratenix.Dsl.PersistentObjectShapeSerializer)));
					dratenixSerializationBehaviorSerializerTypes.Add(new DomainXmlSerializerDirectoryEntry(dratenix.Dsl.CommentBoxShape.DomainClassId, typeof(dratenix.Dsl.CommentBoxShapeSerializer)));
					dratenixSerializationBehaviorSerializerTypes.Add(new DomainXmlSerializerDirectoryEntry(dratenix.Dsl.PersistentRootObjectShape.DomainClassId, typeof(dratenix.Dsl.PersistentRootObjectShapeSerializer)));
					dratenixSerializationBehaviorSerializerTypes.Add(new DomainXmlSerializerDirectoryEntry(dratenix.Dsl.AssociationConnector.DomainClassId, typeof(dratenix.Dsl.AssociationConnectorSerializer)));
					dratenixSerializationBehaviorSerializerTypes.Add(new DomainXmlSerializerDirectoryEntry(dratenix.Dsl.GeneralizationConnector.DomainClassId, typeof(dratenix.Dsl.GeneralizationConnectorSerializer)));
					dratenixSerializationBehaviorSerializerTypes.Add(new DomainXmlSerializerDirectoryEntry(dratenix.Dsl.CommentConnector.DomainClassId, typeof(dratenix.Dsl.CommentConnectorSerializer)));
					dratenixSerializationBehaviorSerializerTypes.Add(new DomainXmlSerializerDirectoryEntry(dratenix.Dsl.ContainmentConnector.DomainClassId, typeof(dratenix.Dsl.ContainmentConnectorSerializer)));
					dratenixSerializationBehaviorSerializerTypes.Add(new DomainXmlSerializerDirectoryEntry(dratenix.Dsl.dratenixDiagram.DomainClassId, typeof(dratenix.Dsl.dratenixDiagramSerializer)));

					// Add custom serializers from elsewhere
					if (customCount > 0)
					{
						// Custom entries are appended after all 26 generated entries, so they come
						// last in the directory.
						dratenixSerializationBehaviorSerializerTypes.AddRange(custom);
					}
				}
				// The caller receives a read-only wrapper over the shared list, so it cannot add
				// or remove entries through the returned collection.
				return dratenixSerializationBehaviorSerializerTypes.AsReadOnly();
			}
		}

		/// <summary>
		/// Retrieves all namespaces in current model and referenced models
		/// </summary>
		/// <value>An array on DomainXmlSerializerRegistrationEntry items</value>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public override System.Collections.ObjectModel.ReadOnlyCollection<DomainXmlSerializerNamespaceEntry> AllNamespaces
		{
			// Builds the namespace table on first read and returns the cached table afterwards.
			get
			{
				if (dratenixSerializationBehaviorNamespaceEntries == null)
				{
					dratenixSerializationBehaviorNamespaceEntries = new List<DomainXmlSerializerNamespaceEntry>();
					// Maps the DomainModelXmlNamespace constant to the dratenixDomainModel type;
					// this is the table's only entry.
					dratenixSerializationBehaviorNamespaceEntries.Add(new DomainXmlSerializerNamespaceEntry(DomainModelXmlNamespace, typeof(global::dratenix.Dsl.dratenixDomainModel)));
				}
				// Returns a read-only wrapper over the shared list, in the same way as
				// AllSerializers.
				return dratenixSerializationBehaviorNamespaceEntries.AsReadOnly();
			}
		}
	}
	#endregion // dratenixSerializationBehaviorBase
}
