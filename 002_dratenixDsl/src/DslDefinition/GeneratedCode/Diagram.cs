/*
 * Defines the diagram of the persistent object model. CreateChildShape picks the shape or
 * connector for each model element type, and OnChildConfiguring attaches each new connector to the
 * node shapes on this diagram of its link's two ends. The static constructor binds named
 * decorators to domain properties whenever a shape class initializes its decorators.
 * OnViewMouseEnter makes the connect action of the selected toolbox tool the view's mouse action,
 * creating each action once per diagram and reusing it afterwards. SubscribeCompartmentItemsEvents
 * hooks store events once and forwards each one to the matching compartment rule.
 */
using DslModeling = global::Microsoft.VisualStudio.Modeling;
using DslDiagrams = global::Microsoft.VisualStudio.Modeling.Diagrams;
#pragma warning disable 1591

namespace dratenix.Dsl
{
	#region dratenixDiagram

	/// <summary>
	/// The persistent object diagram: which shape shows which element, the decorator bindings, the connect actions.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("dratenix.Dsl.dratenixDiagram.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.dratenixDiagram.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[DslModeling::DomainModelOwner(typeof(global::dratenix.Dsl.dratenixDomainModel))]
	[global::System.CLSCompliant(true)]
	[DslModeling::DomainObjectId("1f71ebcf-c16a-4dbb-98c9-ce120ed5979a")]
	public partial class dratenixDiagram : DslDiagrams::Diagram
	{
		#region Constructors, domain class Id

		/// <summary>
		/// dratenixDiagram domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x1f71ebcf, 0xc16a, 0x4dbb, 0x98, 0xc9, 0xce, 0x12, 0x0e, 0xd5, 0x97, 0x9a);

		/// <summary>
		/// Uses the store's default partition for this domain class; a null store passes a null
		/// partition on to the base constructor.
		/// </summary>
		public dratenixDiagram(DslModeling::Store store, params DslModeling::PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}

		/// <summary>
		/// All construction ends here, so the base receives the partition and the property
		/// assignments.
		/// </summary>
		public dratenixDiagram(DslModeling::Partition partition, params DslModeling::PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region Shape mapping
		/// <summary>
		/// Creates the shape or connector that shows the given element on this diagram.
		/// </summary>
		protected override DslDiagrams::ShapeElement CreateChildShape(DslModeling::ModelElement element)
		{
			// The types are tested in this order and the first match wins; an element that matches
			// none goes to the base.
			if (element is global::dratenix.Dsl.PersistentObject)
			{
				return new global::dratenix.Dsl.PersistentObjectShape(this.Partition);
			}
			if (element is global::dratenix.Dsl.PersistentRootObject)
			{
				return new global::dratenix.Dsl.PersistentRootObjectShape(this.Partition);
			}
			if (element is global::dratenix.Dsl.Comment)
			{
				return new global::dratenix.Dsl.CommentBoxShape(this.Partition);
			}
			if (element is global::dratenix.Dsl.Association)
			{
				// The three relation kinds and the comment link each get their own connector
				// class.
				return new global::dratenix.Dsl.AssociationConnector(this.Partition);
			}
			if (element is global::dratenix.Dsl.Containment)
			{
				return new global::dratenix.Dsl.ContainmentConnector(this.Partition);
			}
			if (element is global::dratenix.Dsl.Generalization)
			{
				return new global::dratenix.Dsl.GeneralizationConnector(this.Partition);
			}
			if (element is global::dratenix.Dsl.CommentsReferencePersistentObjectBases)
			{
				return new global::dratenix.Dsl.CommentConnector(this.Partition);
			}
			// An element of no listed type is left to the base diagram.
			return base.CreateChildShape(element);
		}

		/// <summary>
		/// Connects a new connector to the shapes of its link's two role players.
		/// </summary>
		protected override void OnChildConfiguring(DslDiagrams::ShapeElement child, bool createdDuringViewFixup)
		{
			DslDiagrams::BinaryLinkShape connector = child as DslDiagrams::BinaryLinkShape;
			// Anything that is not a binary link shape gets the base configuration; connectors are
			// configured here only and skip the base call.
			if (connector == null)
			{
				base.OnChildConfiguring(child, createdDuringViewFixup);
				return;
			}
			DslDiagrams::NodeShape sourceShape;
			DslDiagrams::NodeShape targetShape;
			this.GetSourceAndTargetForConnector(connector, out sourceShape, out targetShape);
			// Either end may be null when its role player has no node shape on this diagram.
			connector.FromShape = sourceShape;
			connector.ToShape = targetShape;
		}

		/// <summary>
		/// Finds the shapes on this diagram of the source and target role players of the connector's link.
		/// </summary>
		internal void GetSourceAndTargetForConnector(DslDiagrams::BinaryLinkShape connector, out DslDiagrams::NodeShape sourceShape, out DslDiagrams::NodeShape targetShape)
		{
			sourceShape = null;
			targetShape = null;
			DslModeling::ElementLink link = connector.ModelElement as DslModeling::ElementLink;
			// Only links with exactly two linked elements are handled; the first is taken as
			// source and the second as target, and any other link leaves both shapes null.
			if (link != null && link.LinkedElements.Count == 2)
			{
				sourceShape = this.FindNodeShape(link.LinkedElements[0]);
				targetShape = this.FindNodeShape(link.LinkedElements[1]);
			}
		}

		private DslDiagrams::NodeShape FindNodeShape(DslModeling::ModelElement element)
		{
			foreach (DslDiagrams::PresentationElement presentationElement in DslDiagrams::PresentationViewsSubject.GetPresentation(element))
			{
				DslDiagrams::NodeShape shape = presentationElement as DslDiagrams::NodeShape;
				// Only shapes on this diagram count, so an element shown on several diagrams is
				// never connected to a shape on another diagram.
				if (shape != null && shape.Diagram == this)
				{
					return shape;
				}
			}
			return null;
		}
		#endregion

		#region Decorator mappings
		/// <summary>
		/// Binds the decorators of the shapes and connectors to the properties they show, once per shape class.
		/// </summary>
		static dratenixDiagram()
		{
			// A static constructor runs once per type, so each handler is added once per shape
			// class, not once per shape. The two object shapes share the Name binding, while
			// generalization and comment connectors get no decorator binding here.
			global::dratenix.Dsl.PersistentObjectShape.DecoratorsInitialized += dratenixDiagram.OnNameDecoratorsInitialized;
			global::dratenix.Dsl.PersistentRootObjectShape.DecoratorsInitialized += dratenixDiagram.OnNameDecoratorsInitialized;
			global::dratenix.Dsl.CommentBoxShape.DecoratorsInitialized += dratenixDiagram.OnCommentBoxShapeDecoratorsInitialized;
			global::dratenix.Dsl.AssociationConnector.DecoratorsInitialized += dratenixDiagram.OnRelationConnectorDecoratorsInitialized;
			global::dratenix.Dsl.ContainmentConnector.DecoratorsInitialized += dratenixDiagram.OnRelationConnectorDecoratorsInitialized;
		}

		private static void OnNameDecoratorsInitialized(object sender, global::System.EventArgs e)
		{
			// Binds the decorator called Name to NamedElement.Name.
			dratenixDiagram.AssociateDecorator((DslDiagrams::ShapeElement)sender, "Name", global::dratenix.Dsl.NamedElement.NameDomainPropertyId);
		}

		private static void OnCommentBoxShapeDecoratorsInitialized(object sender, global::System.EventArgs e)
		{
			// Binds the comment box's MyComment decorator to the comment's text.
			dratenixDiagram.AssociateDecorator((DslDiagrams::ShapeElement)sender, "MyComment", global::dratenix.Dsl.Comment.TextDomainPropertyId);
		}

		private static void OnRelationConnectorDecoratorsInitialized(object sender, global::System.EventArgs e)
		{
			// Association and containment connectors both show the two role names and the two
			// multiplicities of the relation.
			DslDiagrams::ShapeElement connector = (DslDiagrams::ShapeElement)sender;
			dratenixDiagram.AssociateDecorator(connector, "SourceRoleName", global::dratenix.Dsl.PersistentRelation.SourceRoleNameDomainPropertyId);
			dratenixDiagram.AssociateDecorator(connector, "SourceMultiplicity", global::dratenix.Dsl.PersistentRelation.SourceMultiplicityDomainPropertyId);
			dratenixDiagram.AssociateDecorator(connector, "TargetMultiplicity", global::dratenix.Dsl.PersistentRelation.TargetMultiplicityDomainPropertyId);
			dratenixDiagram.AssociateDecorator(connector, "TargetRoleName", global::dratenix.Dsl.PersistentRelation.TargetRoleNameDomainPropertyId);
		}

		private static void AssociateDecorator(DslDiagrams::ShapeElement shape, string decoratorName, global::System.Guid domainPropertyId)
		{
			DslDiagrams::Decorator decorator = DslDiagrams::ShapeElement.FindDecorator(shape.Decorators, decoratorName);
			// A shape class without a decorator of that name is skipped without error.
			if (decorator != null)
			{
				decorator.AssociateValueWith(shape.Store, domainPropertyId);
			}
		}
		#endregion

		#region Connect actions
		private global::dratenix.Dsl.AssociationConnectAction associationConnectAction;
		private global::dratenix.Dsl.ContainmentConnectAction containmentConnectAction;
		private global::dratenix.Dsl.GeneralizationConnectAction generalizationConnectAction;
		private global::dratenix.Dsl.CommentLinkConnectAction commentLinkConnectAction;

		/// <summary>
		/// Makes the connect action of the selected connection tool the active mouse action of the view.
		/// </summary>
		public override void OnViewMouseEnter(DslDiagrams::DiagramPointEventArgs pointArgs)
		{
			if (pointArgs == null)
			{
				// A null argument throws; it is never ignored.
				throw new global::System.ArgumentNullException("pointArgs");
			}
			// With no active view, the mouse action is left alone and only the base handler runs.
			DslDiagrams::DiagramView activeView = this.ActiveDiagramView;
			if (activeView != null)
			{
				// Stays null when the selected tool matches none of the four filter strings, which
				// clears any connect action that is still active.
				DslDiagrams::MouseAction action = null;
				if (activeView.SelectedToolboxItemSupportsFilterString(global::dratenix.Dsl.dratenixToolboxHelper.AssociationFilterString))
				{
					// Each connect action is created on first use and then kept for this diagram.
					action = this.associationConnectAction ?? (this.associationConnectAction = new global::dratenix.Dsl.AssociationConnectAction(this));
				}
				else if (activeView.SelectedToolboxItemSupportsFilterString(global::dratenix.Dsl.dratenixToolboxHelper.ContainmentFilterString))
				{
					action = this.containmentConnectAction ?? (this.containmentConnectAction = new global::dratenix.Dsl.ContainmentConnectAction(this));
				}
				else if (activeView.SelectedToolboxItemSupportsFilterString(global::dratenix.Dsl.dratenixToolboxHelper.GeneralizationFilterString))
				{
					action = this.generalizationConnectAction ?? (this.generalizationConnectAction = new global::dratenix.Dsl.GeneralizationConnectAction(this));
				}
				else if (activeView.SelectedToolboxItemSupportsFilterString(global::dratenix.Dsl.dratenixToolboxHelper.CommentLinkFilterString))
				{
					action = this.commentLinkConnectAction ?? (this.commentLinkConnectAction = new global::dratenix.Dsl.CommentLinkConnectAction(this));
				}
				// The mouse action is assigned only when it differs, so entering the view again
				// with the same tool does not reset the running action.
				if (pointArgs.DiagramClientView.ActiveMouseAction != action)
				{
					pointArgs.DiagramClientView.ActiveMouseAction = action;
				}
			}
			base.OnViewMouseEnter(pointArgs);
		}
		#endregion

		#region Compartment items events
		/// <summary>
		/// Guards against adding the store handlers twice.
		/// </summary>
		private bool subscribedCompartmentItemsEvents;

		/// <summary>
		/// Repaints the compartments of the shapes when their items change outside the rules (undo, redo).
		/// </summary>
		public void SubscribeCompartmentItemsEvents()
		{
			if (this.subscribedCompartmentItemsEvents)
			{
				return;
			}
			// Set before the handlers are added, so a second call returns at once even if this one
			// fails partway.
			this.subscribedCompartmentItemsEvents = true;
			DslModeling::EventManagerDirectory events = this.Store.EventManagerDirectory;
			events.ElementAdded.Add(new global::System.EventHandler<DslModeling::ElementAddedEventArgs>(this.CompartmentItemAdded));
			events.ElementDeleted.Add(new global::System.EventHandler<DslModeling::ElementDeletedEventArgs>(this.CompartmentItemDeleted));
			events.ElementPropertyChanged.Add(new global::System.EventHandler<DslModeling::ElementPropertyChangedEventArgs>(this.CompartmentItemPropertyChanged));
			events.RolePlayerChanged.Add(new global::System.EventHandler<DslModeling::RolePlayerChangedEventArgs>(this.CompartmentItemRolePlayerChanged));
			events.RolePlayerOrderChanged.Add(new global::System.EventHandler<DslModeling::RolePlayerOrderChangedEventArgs>(this.CompartmentItemRolePlayerPositionChanged));
		}

		private void CompartmentItemAdded(object sender, DslModeling::ElementAddedEventArgs e)
		{
			// Each handler forwards the store's event args to the static method of the matching
			// compartment rule, passing true.
			global::dratenix.Dsl.CompartmentItemAddRule.ElementAdded(e, true);
		}

		private void CompartmentItemDeleted(object sender, DslModeling::ElementDeletedEventArgs e)
		{
			global::dratenix.Dsl.CompartmentItemDeleteRule.ElementDeleted(e, true);
		}

		private void CompartmentItemPropertyChanged(object sender, DslModeling::ElementPropertyChangedEventArgs e)
		{
			global::dratenix.Dsl.CompartmentItemChangeRule.ElementPropertyChanged(e, true);
		}

		private void CompartmentItemRolePlayerChanged(object sender, DslModeling::RolePlayerChangedEventArgs e)
		{
			// Role player changes go to the role player change rule.
			global::dratenix.Dsl.CompartmentItemRolePlayerChangeRule.RolePlayerChanged(e, true);
		}

		private void CompartmentItemRolePlayerPositionChanged(object sender, DslModeling::RolePlayerOrderChangedEventArgs e)
		{
			// Changes in role player order go to the position change rule.
			global::dratenix.Dsl.CompartmentItemRolePlayerPositionChangeRule.RolePlayerPositionChanged(e, true);
		}
		#endregion
	}
	#endregion
}
#pragma warning restore 1591
