namespace dratenix.Dsl {
    /// <summary>
    /// Connect action for the containment tool. The shape under the mouse is checked through the
    /// single connection type from GetConnectionTypes, and accepted drags are handed to
    /// ConnectContainment, with the source and target kept in parameter order.
    /// </summary>
    internal class ContainmentConnectAction : Microsoft.VisualStudio.Modeling.Diagrams.ConnectAction {
        #region Fields
        /// <summary>
        /// Created on the first call to GetConnectionTypes and reused for the life of this action.
        /// When set, it always holds exactly one element.
        /// </summary>
        private Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType[] connectionTypes;
        #endregion
        #region Constructors
        /// <summary>
        /// ConnectAction for ContainmentConnectionType
        /// </summary>
        /// <param name="diagram"></param>
        public ContainmentConnectAction(Microsoft.VisualStudio.Modeling.Diagrams.Diagram diagram)
            : base(diagram, true) {
        }
        #endregion
        #region Methods
        /// <summary>
        /// Returns the cursor to display when moving over the diagram.
        /// </summary>
        /// <param name="currentCursor">Cursor the Diagram thinks should be used.</param>
        /// <param name="diagramClientView">DiagramClientView of the Diagram.</param>
        /// <param name="mousePosition">Mouse position in diagram coordinates.</param>
        /// <returns>Returns Cursors.No if the source shape is under the mouse and
        /// the connection type cannot accept that shape as a source. This prevents
        /// the mouse from changing to a no symbol when the mouse goes down if the
        /// shape that it didn't accept is a source. Otherwise, the cursor the Diagram
        /// thought should be used is used.</returns>
        /// <remarks>The reason we don't let this fall through is that the base implementation
        /// of this method is not fully aware of the ConnectionType and can give misleading
        /// feedback, so we assume the typical case and check to see if GetCursor is about to
        /// return Cursors.No, which would otherwise hide the source on mouse down.
        /// 
        /// This assumption is guaranteeing that the ConnectAction disallows all connections that it
        /// isn't going to accept, regardless of the direction of the drag.
        /// 
        /// The case where this assumption is incorrect would be if this connection action allowed
        /// creating connections from the shape as a target, such that other connection types tried
        /// to use this connection action to create a connection from a target to the mouse position,
        /// and this connection type disallowed that connection before dragging, but allowed that
        /// connection after the mouse down.
        /// </remarks>
        public override System.Windows.Forms.Cursor GetCursor(System.Windows.Forms.Cursor currentCursor, Microsoft.VisualStudio.Modeling.Diagrams.DiagramClientView diagramClientView, Microsoft.VisualStudio.Modeling.Diagrams.PointD mousePosition) {
            // If we don't know the diagram item yet,
            // hit test to see if connecting is possible
            if (this.MouseDownHitShape == null && currentCursor != System.Windows.Forms.Cursors.No) {
                // Runs only before the mouse goes down, and only when the base has not already
                // chosen the No cursor. The hover feedback then shows whether the shape under the
                // pointer can start a connection.
                Microsoft.VisualStudio.Modeling.Diagrams.DiagramHitTestInfo hitInfo = new Microsoft.VisualStudio.Modeling.Diagrams.DiagramHitTestInfo(diagramClientView);
                ((Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement)(this.Diagram)).DoHitTest(mousePosition, hitInfo);
                // The hit test runs against the whole diagram, so this shape may be a compartment
                // or a swimlane. CanCreateConnection maps it to its parent before checking.
                Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement = hitInfo.HitDiagramItem.Shape;
                // Index 0 is valid because GetConnectionTypes always returns a one-element array.
                // The null target asks for a source-only check.
                Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType connectionType = this.GetConnectionTypes(sourceShapeElement, null)[0];
                // The warning text is never shown here. The string exists only to satisfy the ref
                // parameter.
                string warning = string.Empty;
                if (!connectionType.CanCreateConnection(sourceShapeElement, null, ref warning)) {
                    // Returning No keeps the cursor from offering a connection that the source
                    // check would reject.
                    return System.Windows.Forms.Cursors.No;
                }
            }
            
            // Once the mouse is down, or when the source is acceptable, the base action chooses
            // the cursor.
            return base.GetCursor(currentCursor, diagramClientView, mousePosition);
        }
        /// <summary>
        /// Returns ConnectionTypes the ConnectAction can create.
        /// </summary>
        /// <param name="sourceShapeElement">The source shape of the connection.
        /// If this is a Compartment, the ParentShape of the Compartment is passed.</param>
        /// <param name="targetShapeElement">Not used.</param>
        /// <returns>ConnectionType[]</returns>
        protected override Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType[] GetConnectionTypes(Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement, Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetShapeElement) {
            // Both arguments are ignored, so every source and target shares the same cached array
            // instance.
            if (this.connectionTypes == null) {
                this.connectionTypes = new Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType[] {
                    new ContainmentConnectionType()};
            }
            return this.connectionTypes;
        }
        #endregion
        #region ContainmentConnectionTypeBase
        /// <summary>
        /// Defines the ConnectionType to connect from one element to another
        /// </summary>
        private class ContainmentConnectionTypeBase : Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType {
            #region Constructor
            /// <summary>
            /// Defines the ConnectionType to create
            /// </summary>
            protected ContainmentConnectionTypeBase() {
            }
            #endregion
            #region Methods
            /// <summary>
            /// Removes intermediate shapes used for organizational purposes
            /// </summary>
            /// <param name="shape">The shape to analyze.</param>
            /// <returns>The shape a connection should be connected to for the given shape.</returns>
            private static Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement RemovePassThroughShapes(Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement shape) {
                // A compartment is never used as a connection end; the connection goes to the
                // shape that owns it.
                if (shape is Microsoft.VisualStudio.Modeling.Diagrams.Compartment) {
                    return shape.ParentShape;
                }
                Microsoft.VisualStudio.Modeling.Diagrams.SwimlaneShape swimlaneShape = shape as Microsoft.VisualStudio.Modeling.Diagrams.SwimlaneShape;
                // Only swimlanes that forward drag and drop are skipped; other swimlanes remain
                // valid ends. The mapping goes up one level only, so a compartment's parent is not
                // examined again.
                if (swimlaneShape != null && swimlaneShape.ForwardDragDropToParent) {
                    return shape.ParentShape;
                }
                return shape;
            }
            /// <summary>
            /// Can create the specified connection.
            /// </summary>
            /// <param name="sourceShapeElement">The source shape of the connect</param>
            /// <param name="targetShapeElement">The target shape of the connect</param>
            /// <param name="connectionWarning">Optional warning if you want to provide feedback.</param>
            /// <returns>True if a connection is desired.</returns>
            public override bool CanCreateConnection(Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement, Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetShapeElement, ref string connectionWarning) {
                // Stays true unless the base check rejects the unwrapped pair.
                bool retVal = true;
                
                // The source is always required, even for a source-only query. The target may be
                // null while the user has not reached one yet.
                if (sourceShapeElement == null) {
                    throw new System.ArgumentNullException("sourceShapeElement");
                }
                // Unwrapping happens before ModelElement is read. The base check and the
                // ConnectContainment rules therefore see the owning shape and its element, not the
                // compartment or swimlane.
                sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
                Microsoft.VisualStudio.Modeling.ModelElement source = sourceShapeElement.ModelElement;
                // ShapeElement is itself a ModelElement, so an unbound shape can stand in for its
                // element in the rule checks.
                if (source == null) {
                    // The shape may not yet be bound at this point
                    source = sourceShapeElement;
                }
                Microsoft.VisualStudio.Modeling.ModelElement target = null;
                // A null target means only the source is checked, as in the hover test in
                // GetCursor.
                if (targetShapeElement != null) {
                    targetShapeElement = RemovePassThroughShapes(targetShapeElement);
                    target = targetShapeElement.ModelElement;
                    if (target == null) {
                        // The shape may not yet be bound at this point
                        target = targetShapeElement;
                    }
                }
                // The generic base check runs first. The domain rule is asked only if the base
                // accepts the unwrapped shapes.
                retVal = base.CanCreateConnection(sourceShapeElement, targetShapeElement, ref connectionWarning);
                if (retVal == false) {
                    // We have already failed, so just return false.
                    return retVal;
                }
                
                // With no target there is nothing to pair, so only the source rule applies.
                if (targetShapeElement == null) {
                    // Check whether the source can be used as the source of this connection
                    return ConnectContainment.CanAcceptSource(source);
                }
                
                // Check whether the source and target can be used together
                return ConnectContainment.CanAcceptSourceAndTarget(source, target);
                
            }
            /// <summary>
            /// Called for every source/target pair in the drag operation,
            /// </summary>
            /// <param name="sourceShapeElement">The source shape of the connect</param>
            /// <param name="targetShapeElement">The target shape of the connect</param>
            /// <returns>True if this is an acceptable source/target combination</returns>
            public override bool IsValidSourceAndTarget(Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement, Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetShapeElement) {
                // This method can be used to prevent users
                // from creating connections that aren't valid even for the connect gesture
                // This sample doesn't overwrite this method, so we just return true
                return true;
            }
            /// <summary>
            /// Create a connection from one place to another
            /// </summary>
            /// <param name="sourceShapeElement">The source shape of the connect</param>
            /// <param name="targetShapeElement">The target shape of the connect</param>
            /// <param name="paintFeedbackArgs">The paintFeedbackArgs used for the connection</param>
            public override void CreateConnection(Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement, Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetShapeElement, Microsoft.VisualStudio.Modeling.Diagrams.PaintFeedbackArgs paintFeedbackArgs) {
                // Unlike CanCreateConnection, this method requires both ends. A null target throws
                // instead of being treated as a source-only request.
                if (sourceShapeElement == null) {
                    throw new System.ArgumentNullException("sourceShapeElement");
                }
                if (targetShapeElement == null) {
                    throw new System.ArgumentNullException("targetShapeElement");
                }
                // The same unwrapping as in CanCreateConnection, so the connection is created
                // between the elements that were validated.
                sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
                targetShapeElement = RemovePassThroughShapes(targetShapeElement);
                Microsoft.VisualStudio.Modeling.ModelElement source = sourceShapeElement.ModelElement;
                // Same unbound-shape fallback as in CanCreateConnection.
                if (source == null) {
                    // The shape may not yet be bound
                    source = sourceShapeElement;
                }
                
                Microsoft.VisualStudio.Modeling.ModelElement target = targetShapeElement.ModelElement;
                if (target == null) {
                    // The shape may not yet be bound
                    target = targetShapeElement;
                }
                // Create a connection
                ConnectContainment.Connect(source, target);
                
            }
            #endregion
        }
        #endregion
        #region ContainmentConnectionType
        /// <summary>
        /// This is the concrete type that GetConnectionTypes instantiates. It adds nothing to its
        /// base.
        /// </summary>
        private class ContainmentConnectionType : ContainmentConnectionTypeBase {
            public ContainmentConnectionType()
                : base() {
            }
        }
        #endregion
    }
    #region GeneralizationConnectAction class
    /// <summary>
    /// Connect action for the generalization tool. Unlike the containment and comment link actions,
    /// it treats the shape where the drag starts as the target of the relationship. Every check and
    /// the final Connect call therefore pass the ends in swapped order to ConnectGeneralization.
    /// </summary>
    internal class GeneralizationConnectAction : Microsoft.VisualStudio.Modeling.Diagrams.ConnectAction {
        #region Fields
        /// <summary>
        /// Lazily filled with one GeneralizationConnectionType and reused, as in
        /// ContainmentConnectAction.
        /// </summary>
        private Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType[] connectionTypes;
        #endregion
        #region Constructors
        /// <summary>
        /// ConnectAction for GeneralizationConnectionType
        /// </summary>
        /// <param name="diagram"></param>
        public GeneralizationConnectAction(Microsoft.VisualStudio.Modeling.Diagrams.Diagram diagram)
            : base(diagram, true) {
        }
        #endregion
        #region Methods
        /// <summary>
        /// Returns the cursor to display when moving over the diagram.
        /// </summary>
        /// <param name="currentCursor">Cursor the Diagram thinks should be used.</param>
        /// <param name="diagramClientView">DiagramClientView of the Diagram.</param>
        /// <param name="mousePosition">Mouse position in diagram coordinates.</param>
        /// <returns>Returns Cursors.No if the source shape is under the mouse and
        /// the connection type cannot accept that shape as a source. This prevents
        /// the mouse from changing to a no symbol when the mouse goes down if the
        /// shape that it didn't accept is a source. Otherwise, the cursor the Diagram
        /// thought should be used is used.</returns>
        /// <remarks>The reason we don't let this fall through is that the base implementation
        /// of this method is not fully aware of the ConnectionType and can give misleading
        /// feedback, so we assume the typical case and check to see if GetCursor is about to
        /// return Cursors.No, which would otherwise hide the source on mouse down.
        /// 
        /// This assumption is guaranteeing that the ConnectAction disallows all connections that it
        /// isn't going to accept, regardless of the direction of the drag.
        /// 
        /// The case where this assumption is incorrect would be if this connection action allowed
        /// creating connections from the shape as a target, such that other connection types tried
        /// to use this connection action to create a connection from a target to the mouse position,
        /// and this connection type disallowed that connection before dragging, but allowed that
        /// connection after the mouse down.
        /// </remarks>
        public override System.Windows.Forms.Cursor GetCursor(System.Windows.Forms.Cursor currentCursor, Microsoft.VisualStudio.Modeling.Diagrams.DiagramClientView diagramClientView, Microsoft.VisualStudio.Modeling.Diagrams.PointD mousePosition) {
            // If we don't know the diagram item yet,
            // hit test to see if connecting is possible
            if (this.MouseDownHitShape == null && currentCursor != System.Windows.Forms.Cursors.No) {
                // Same hover check as in ContainmentConnectAction. Here the null-target call asks
                // whether the shape under the pointer can serve as a generalization target.
                Microsoft.VisualStudio.Modeling.Diagrams.DiagramHitTestInfo hitInfo = new Microsoft.VisualStudio.Modeling.Diagrams.DiagramHitTestInfo(diagramClientView);
                ((Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement)(this.Diagram)).DoHitTest(mousePosition, hitInfo);
                Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement = hitInfo.HitDiagramItem.Shape;
                // Index 0 is valid because the cached array always has one element.
                Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType connectionType = this.GetConnectionTypes(sourceShapeElement, null)[0];
                string warning = string.Empty;
                if (!connectionType.CanCreateConnection(sourceShapeElement, null, ref warning)) {
                    return System.Windows.Forms.Cursors.No;
                }
            }
            
            return base.GetCursor(currentCursor, diagramClientView, mousePosition);
        }
        /// <summary>
        /// Returns ConnectionTypes the ConnectAction can create.
        /// </summary>
        /// <param name="sourceShapeElement">The source shape of the connection.
        /// If this is a Compartment, the ParentShape of the Compartment is passed.</param>
        /// <param name="targetShapeElement">Not used.</param>
        /// <returns>ConnectionType[]</returns>
        protected override Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType[] GetConnectionTypes(Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement, Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetShapeElement) {
            // Both arguments are ignored, so every pair shares the same single-element array.
            if (this.connectionTypes == null) {
                this.connectionTypes = new Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType[] {
                    new GeneralizationConnectionType()};
            }
            return this.connectionTypes;
        }
        #endregion
        #region GeneralizationConnectionTypeBase
        /// <summary>
        /// Defines the ConnectionType to connect from one element to another
        /// </summary>
        private class GeneralizationConnectionTypeBase : Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType {
            #region Constructor
            /// <summary>
            /// Defines the ConnectionType to create
            /// </summary>
            protected GeneralizationConnectionTypeBase() {
            }
            #endregion
            #region Methods
            /// <summary>
            /// Removes intermediate shapes used for organizational purposes
            /// </summary>
            /// <param name="shape">The shape to analyze.</param>
            /// <returns>The shape a connection should be connected to for the given shape.</returns>
            private static Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement RemovePassThroughShapes(Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement shape) {
                // A compartment is replaced by its parent shape, as in the other connection types.
                if (shape is Microsoft.VisualStudio.Modeling.Diagrams.Compartment) {
                    return shape.ParentShape;
                }
                Microsoft.VisualStudio.Modeling.Diagrams.SwimlaneShape swimlaneShape = shape as Microsoft.VisualStudio.Modeling.Diagrams.SwimlaneShape;
                if (swimlaneShape != null && swimlaneShape.ForwardDragDropToParent) {
                    return shape.ParentShape;
                }
                return shape;
            }
            /// <summary>
            /// Can create the specified connection.
            /// </summary>
            /// <param name="sourceShapeElement">The source shape of the connect</param>
            /// <param name="targetShapeElement">The target shape of the connect</param>
            /// <param name="connectionWarning">Optional warning if you want to provide feedback.</param>
            /// <returns>True if a connection is desired.</returns>
            public override bool CanCreateConnection(Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement, Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetShapeElement, ref string connectionWarning) {
                // This must start as true. When targetShapeElement is null the base check is
                // skipped, and this initial value lets the rule check run.
                bool retVal = true;
                
                // The source is required. A null target is allowed and means a hover or
                // source-only query.
                if (sourceShapeElement == null) {
                    throw new System.ArgumentNullException("sourceShapeElement");
                }
                // Unwrapping happens before ModelElement is read, so the rules see the owning
                // element.
                sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
                Microsoft.VisualStudio.Modeling.ModelElement source = sourceShapeElement.ModelElement;
                // An unbound shape stands in for its element, since ShapeElement derives from
                // ModelElement.
                if (source == null) {
                    // The shape may not yet be bound at this point
                    source = sourceShapeElement;
                }
                Microsoft.VisualStudio.Modeling.ModelElement target = null;
                // The base check runs only when both ends are known. It receives the ends swapped,
                // matching the order later used by ConnectGeneralization.Connect. With a null
                // target the base check is skipped entirely.
                if (targetShapeElement != null) {
                    targetShapeElement = RemovePassThroughShapes(targetShapeElement);
                    target = targetShapeElement.ModelElement;
                    if (target == null) {
                        // The shape may not yet be bound at this point
                        target = targetShapeElement;
                    }
                    // the connection will be dragged from the target shape  
                    // to the source shape because this connect action is a target action. 
                    retVal = base.CanCreateConnection(targetShapeElement,
                        sourceShapeElement,
                        ref connectionWarning);
                }
                
                // This can be false only when a target was given, because only then was the base
                // check called.
                if (retVal == false) {
                    // We have already failed, so just return false.
                    return retVal;
                }
                
                // The shape the drag started from is checked as a possible generalization target,
                // not as a source. For example, hovering over shape A before mouse down calls
                // CanAcceptTarget with A's element. With both ends present,
                // CanAcceptSourceAndTarget receives (target, source), the reverse of this method's
                // parameters.
                if (targetShapeElement == null) {
                    // Check whether the source can be used as the target of this connection
                    return ConnectGeneralization.CanAcceptTarget(source);
                }
                
                // Check whether the source and target can be used together.
                // we need to pass through the target shape as the source
                // because the this connect action is a target action.
                return ConnectGeneralization.CanAcceptSourceAndTarget(target, source);
                
            }
            /// <summary>
            /// Called for every source/target pair in the drag operation,
            /// </summary>
            /// <param name="sourceShapeElement">The source shape of the connect</param>
            /// <param name="targetShapeElement">The target shape of the connect</param>
            /// <returns>True if this is an acceptable source/target combination</returns>
            public override bool IsValidSourceAndTarget(Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement, Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetShapeElement) {
                // This method can be used to prevent users
                // from creating connections that aren't valid even for the connect gesture
                // This sample doesn't overwrite this method, so we just return true
                return true;
            }
            /// <summary>
            /// Create a connection from one place to another
            /// </summary>
            /// <param name="sourceShapeElement">The source shape of the connect</param>
            /// <param name="targetShapeElement">The target shape of the connect</param>
            /// <param name="paintFeedbackArgs">The paintFeedbackArgs used for the connection</param>
            public override void CreateConnection(Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement, Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetShapeElement, Microsoft.VisualStudio.Modeling.Diagrams.PaintFeedbackArgs paintFeedbackArgs) {
                // Both ends are required. A null target throws instead of being treated as a
                // source-only request.
                if (sourceShapeElement == null) {
                    throw new System.ArgumentNullException("sourceShapeElement");
                }
                if (targetShapeElement == null) {
                    throw new System.ArgumentNullException("targetShapeElement");
                }
                // Unwrapping happens before the swap, as in CanCreateConnection, so validation and
                // creation act on the same two elements.
                sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
                targetShapeElement = RemovePassThroughShapes(targetShapeElement);
                Microsoft.VisualStudio.Modeling.ModelElement source = sourceShapeElement.ModelElement;
                if (source == null) {
                    // The shape may not yet be bound
                    source = sourceShapeElement;
                }
                
                // After this fallback the elements go to ConnectGeneralization.Connect as (target,
                // source), the same reversed order that CanCreateConnection validated. Passing
                // them in parameter order would link the elements the other way round from what
                // was checked.
                Microsoft.VisualStudio.Modeling.ModelElement target = targetShapeElement.ModelElement;
                if (target == null) {
                    // The shape may not yet be bound
                    target = targetShapeElement;
                }
                // Create a connection
                ConnectGeneralization.Connect(target, source);
                }
            #endregion
        }
        #endregion
        #region GeneralizationConnectionType
        /// <summary>
        /// This is the concrete type that GetConnectionTypes instantiates. It adds nothing to its
        /// base.
        /// </summary>
        private class GeneralizationConnectionType : GeneralizationConnectionTypeBase {
            public GeneralizationConnectionType()
                : base() {
            }
        }
        #endregion
    }
    #endregion
    #region CommentLinkConnectAction class
    /// <summary>
    /// Connect action for the comment link tool. It follows the containment pattern, with the ends
    /// in parameter order, and uses ConnectCommentsReferenceTypes for both the rules and creation.
    /// </summary>
    internal class CommentLinkConnectAction : Microsoft.VisualStudio.Modeling.Diagrams.ConnectAction {
        #region Fields
        /// <summary>
        /// Lazily filled with one CommentLinkConnectionType and reused for the life of this action.
        /// </summary>
        private Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType[] connectionTypes;
        #endregion
        #region Constructors
        /// <summary>
        /// ConnectAction for CommentLinkConnectionType
        /// </summary>
        /// <param name="diagram"></param>
        public CommentLinkConnectAction(Microsoft.VisualStudio.Modeling.Diagrams.Diagram diagram)
            : base(diagram, true) {
        }
        #endregion
        #region Methods
        /// <summary>
        /// Returns the cursor to display when moving over the diagram.
        /// </summary>
        /// <param name="currentCursor">Cursor the Diagram thinks should be used.</param>
        /// <param name="diagramClientView">DiagramClientView of the Diagram.</param>
        /// <param name="mousePosition">Mouse position in diagram coordinates.</param>
        /// <returns>Returns Cursors.No if the source shape is under the mouse and
        /// the connection type cannot accept that shape as a source. This prevents
        /// the mouse from changing to a no symbol when the mouse goes down if the
        /// shape that it didn't accept is a source. Otherwise, the cursor the Diagram
        /// thought should be used is used.</returns>
        /// <remarks>The reason we don't let this fall through is that the base implementation
        /// of this method is not fully aware of the ConnectionType and can give misleading
        /// feedback, so we assume the typical case and check to see if GetCursor is about to
        /// return Cursors.No, which would otherwise hide the source on mouse down.
        /// 
        /// This assumption is guaranteeing that the ConnectAction disallows all connections that it
        /// isn't going to accept, regardless of the direction of the drag.
        /// 
        /// The case where this assumption is incorrect would be if this connection action allowed
        /// creating connections from the shape as a target, such that other connection types tried
        /// to use this connection action to create a connection from a target to the mouse position,
        /// and this connection type disallowed that connection before dragging, but allowed that
        /// connection after the mouse down.
        /// </remarks>
        public override System.Windows.Forms.Cursor GetCursor(System.Windows.Forms.Cursor currentCursor, Microsoft.VisualStudio.Modeling.Diagrams.DiagramClientView diagramClientView, Microsoft.VisualStudio.Modeling.Diagrams.PointD mousePosition) {
            // If we don't know the diagram item yet,
            // hit test to see if connecting is possible
            if (this.MouseDownHitShape == null && currentCursor != System.Windows.Forms.Cursors.No) {
                // Runs only before mouse down and when the base has not already chosen No. The
                // null target below asks whether the hovered shape can start a comment link.
                Microsoft.VisualStudio.Modeling.Diagrams.DiagramHitTestInfo hitInfo = new Microsoft.VisualStudio.Modeling.Diagrams.DiagramHitTestInfo(diagramClientView);
                ((Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement)(this.Diagram)).DoHitTest(mousePosition, hitInfo);
                Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement = hitInfo.HitDiagramItem.Shape;
                // Index 0 is valid because GetConnectionTypes always returns a one-element array.
                Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType connectionType = this.GetConnectionTypes(sourceShapeElement, null)[0];
                string warning = string.Empty;
                if (!connectionType.CanCreateConnection(sourceShapeElement, null, ref warning)) {
                    return System.Windows.Forms.Cursors.No;
                }
            }
            
            return base.GetCursor(currentCursor, diagramClientView, mousePosition);
        }
        /// <summary>
        /// Returns ConnectionTypes the ConnectAction can create.
        /// </summary>
        /// <param name="sourceShapeElement">The source shape of the connection.
        /// If this is a Compartment, the ParentShape of the Compartment is passed.</param>
        /// <param name="targetShapeElement">Not used.</param>
        /// <returns>ConnectionType[]</returns>
        protected override Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType[] GetConnectionTypes(Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement, Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetShapeElement) {
            // Both arguments are ignored, so every pair shares the same cached array instance.
            if (this.connectionTypes == null) {
                this.connectionTypes = new Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType[] {
                    new CommentLinkConnectionType()};
            }
            return this.connectionTypes;
        }
        #endregion
        #region CommentLinkConnectionTypeBase
        /// <summary>
        /// Defines the ConnectionType to connect from one element to another
        /// </summary>
        private class CommentLinkConnectionTypeBase : Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType {
            #region Constructor
            /// <summary>
            /// Defines the ConnectionType to create
            /// </summary>
            protected CommentLinkConnectionTypeBase() {
            }
            #endregion
            #region Methods
            /// <summary>
            /// Removes intermediate shapes used for organizational purposes
            /// </summary>
            /// <param name="shape">The shape to analyze.</param>
            /// <returns>The shape a connection should be connected to for the given shape.</returns>
            private static Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement RemovePassThroughShapes(Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement shape) {
                // A compartment maps to its owning shape, so the link attaches to that shape.
                if (shape is Microsoft.VisualStudio.Modeling.Diagrams.Compartment) {
                    return shape.ParentShape;
                }
                Microsoft.VisualStudio.Modeling.Diagrams.SwimlaneShape swimlaneShape = shape as Microsoft.VisualStudio.Modeling.Diagrams.SwimlaneShape;
                // Only forwarding swimlanes are skipped, and only one level up.
                if (swimlaneShape != null && swimlaneShape.ForwardDragDropToParent) {
                    return shape.ParentShape;
                }
                return shape;
            }
            /// <summary>
            /// Can create the specified connection.
            /// </summary>
            /// <param name="sourceShapeElement">The source shape of the connect</param>
            /// <param name="targetShapeElement">The target shape of the connect</param>
            /// <param name="connectionWarning">Optional warning if you want to provide feedback.</param>
            /// <returns>True if a connection is desired.</returns>
            public override bool CanCreateConnection(Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement, Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetShapeElement, ref string connectionWarning) {
                bool retVal = true;
                
                if (sourceShapeElement == null) {
                    throw new System.ArgumentNullException("sourceShapeElement");
                }
                // Unwrapping happens before ModelElement is read, so both the base check and
                // ConnectCommentsReferenceTypes see the owning element.
                sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
                Microsoft.VisualStudio.Modeling.ModelElement source = sourceShapeElement.ModelElement;
                // ShapeElement is a ModelElement, so an unbound shape can stand in for its
                // element.
                if (source == null) {
                    // The shape may not yet be bound at this point
                    source = sourceShapeElement;
                }
                Microsoft.VisualStudio.Modeling.ModelElement target = null;
                if (targetShapeElement != null) {
                    targetShapeElement = RemovePassThroughShapes(targetShapeElement);
                    target = targetShapeElement.ModelElement;
                    if (target == null) {
                        // The shape may not yet be bound at this point
                        target = targetShapeElement;
                    }
                }
                // The base check runs for both source-only and paired queries, before the domain
                // rule.
                retVal = base.CanCreateConnection(sourceShapeElement, targetShapeElement, ref connectionWarning);
                if (retVal == false) {
                    // We have already failed, so just return false.
                    return retVal;
                }
                
                // With no target, only the source rule applies, as in the hover test in GetCursor.
                if (targetShapeElement == null) {
                    // Check whether the source can be used as the source of this connection
                    return ConnectCommentsReferenceTypes.CanAcceptSource(source);
                }
                
                // Check whether the source and target can be used together
                return ConnectCommentsReferenceTypes.CanAcceptSourceAndTarget(source, target);
                
            }
            /// <summary>
            /// Called for every source/target pair in the drag operation,
            /// </summary>
            /// <param name="sourceShapeElement">The source shape of the connect</param>
            /// <param name="targetShapeElement">The target shape of the connect</param>
            /// <returns>True if this is an acceptable source/target combination</returns>
            public override bool IsValidSourceAndTarget(Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement, Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetShapeElement) {
                // This method can be used to prevent users
                // from creating connections that aren't valid even for the connect gesture
                // This sample doesn't overwrite this method, so we just return true
                return true;
            }
            /// <summary>
            /// Create a connection from one place to another
            /// </summary>
            /// <param name="sourceShapeElement">The source shape of the connect</param>
            /// <param name="targetShapeElement">The target shape of the connect</param>
            /// <param name="paintFeedbackArgs">The paintFeedbackArgs used for the connection</param>
            public override void CreateConnection(Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement, Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetShapeElement, Microsoft.VisualStudio.Modeling.Diagrams.PaintFeedbackArgs paintFeedbackArgs) {
                // Both ends are required here, unlike in CanCreateConnection.
                if (sourceShapeElement == null) {
                    throw new System.ArgumentNullException("sourceShapeElement");
                }
                if (targetShapeElement == null) {
                    throw new System.ArgumentNullException("targetShapeElement");
                }
                // The same unwrapping as in CanCreateConnection keeps creation on the elements
                // that were validated.
                sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
                targetShapeElement = RemovePassThroughShapes(targetShapeElement);
                Microsoft.VisualStudio.Modeling.ModelElement source = sourceShapeElement.ModelElement;
                if (source == null) {
                    // The shape may not yet be bound
                    source = sourceShapeElement;
                }
                
                // After this fallback, ConnectCommentsReferenceTypes.Connect receives the ends in
                // the same order CanCreateConnection validated them.
                Microsoft.VisualStudio.Modeling.ModelElement target = targetShapeElement.ModelElement;
                if (target == null) {
                    // The shape may not yet be bound
                    target = targetShapeElement;
                }
                // Create a connection
                ConnectCommentsReferenceTypes.Connect(source, target);
                
            }
            #endregion
        }
        #endregion
        #region CommentLinkConnectionType
        /// <summary>
        /// This is the concrete type that GetConnectionTypes instantiates. It adds nothing to its
        /// base.
        /// </summary>
        private class CommentLinkConnectionType : CommentLinkConnectionTypeBase {
            public CommentLinkConnectionType()
                : base() {
            }
        }
        #endregion
    }
    #endregion
}
