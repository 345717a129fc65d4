namespace dratenix.Dsl
{
    #region ConnectAssociation ConnectionBuilder

    /// <summary>
	/// Connects two PersistentObject instances with an Association.
    /// </summary>
    public static class ConnectAssociation
	{
		#region Connect action

		/// <summary>
		/// Connects source to target PersistentObject instances.
		/// </summary>
		/// <param name="source">PersistentObject source instance.</param>
		/// <param name="target">PersistentObject target instance.</param>
		/// <returns>Association instance connecting specified source and target instances.</returns>
		private static Microsoft.VisualStudio.Modeling.ElementLink ConnectSourceToTarget(Microsoft.VisualStudio.Modeling.ModelElement source, Microsoft.VisualStudio.Modeling.ModelElement target)
		{
			PersistentObject sourceObject = (PersistentObject)source;
            PersistentObject targetObject = (PersistentObject)target;

			Association association = new Association(sourceObject, targetObject);
			if (Microsoft.VisualStudio.Modeling.DomainClassInfo.HasNameProperty(association))
			{
				Microsoft.VisualStudio.Modeling.DomainClassInfo.SetUniqueName(association);
			}
			association.SetAutoSourceRoleName();
			association.SetAutoTargetRoleName();
            association.SetAutoName();
			return association;
		}
		#endregion

		#region Connect function support

		/// <summary>
        /// Checks if specified candidate can be a source in a new ConnectionBuilder to be created.
		/// </summary>
		/// <param name="candidate">Candidate source model element.</param>
        /// <returns><see langword="true"/> if specified model element can be a source in a new ConnectionBuilder connection created by this ConnectionBuilder.</returns>
		public static bool CanAcceptSource(Microsoft.VisualStudio.Modeling.ModelElement candidate)
		{
            if (candidate == null)
                return false;
            if (candidate is PersistentObject)
                return true;
            return false;
		}
		/// <summary>
		/// Checks if specified candidate can be a target in a new ConnectionBuilder to be created.
		/// </summary>
		/// <param name="candidate">Candidate target model element.</param>
		/// <returns><see langword="true"/> if specified model element can be a target in a new ConnectionBuilder connection created by this ConnectionBuilder.</returns>
        public static bool CanAcceptTarget(Microsoft.VisualStudio.Modeling.ModelElement candidate)
		{
            if (candidate == null)
                return false;
            if (candidate is PersistentObject)
                return true;
            return false;
		}
		/// <summary>
		/// Checks if new source and target instances can be connected with new connection.
		/// </summary>
		/// <param name="candidateSource">Candidate source model element.</param>
		/// <param name="candidateTarget">Candidate target model element.</param>
        /// <returns><see langword="true"/> if specified candidateSource and candidateTarget can be connected with new ConnectionBuilder connection created by this ConnectionBuilder.</returns>
		public static bool CanAcceptSourceAndTarget(Microsoft.VisualStudio.Modeling.ModelElement candidateSource, Microsoft.VisualStudio.Modeling.ModelElement candidateTarget)
		{
			if(candidateSource == null)
			{
				if(candidateTarget != null)
					throw new System.ArgumentNullException("candidateSource");
				return false;
			}
			bool canAcceptSource = CanAcceptSource(candidateSource);
			if(!canAcceptSource || candidateTarget == null)
				return canAcceptSource;

			if (candidateSource is PersistentObject && candidateTarget is PersistentObject)
				return true;
                
			return false;
		}
		/// <summary>
		/// Connects specified model elements.
		/// </summary>
        /// <returns><see cref="Microsoft.VisualStudio.Modeling.ElementLink"/> instance linking specified candidateSource as source element with specified candidateTarget instance as target element.</returns>
		/// <remarks>
		/// Source and target are reuqired to satisfy the constraints as defined in <see cref="ConnectAssociation.CanAcceptSourceAndTarget"/> method,
		/// otherwise <see cref="System.InvalidOperationException"/> is thrown in case specified elements doe not satisfy that condition.
		/// </remarks>
		/// <exception cref="System.ArgumentNullException">If <paramref name="source"/> model element instance is <see langword="null"/>.</exception>
		/// <exception cref="System.ArgumentNullException">If <paramref name="target"/> model element instance is <see langword="null"/>.</exception>
		/// <exception cref="System.InvalidOperationException">
		/// If specified source and target model elements can not be connected with a ConnectionBuilder connection created by this 
		///  <see cref="ConnectAssociation"/> ConnectionBuilder.
		/// </exception>
		/// <seealso cref="ConnectAssociation.CanAcceptSourceAndTarget"/>
		public static Microsoft.VisualStudio.Modeling.ElementLink Connect(Microsoft.VisualStudio.Modeling.ModelElement source, Microsoft.VisualStudio.Modeling.ModelElement target)
		{
			if(source == null)
				throw new System.ArgumentNullException("source");
			if(target == null)
				throw new System.ArgumentNullException("target");

			// Validate source and target for the constraints defined in this ConnectionBuilder.
			if(CanAcceptSourceAndTarget(source, target))
			{
				if (source is PersistentObject && target is PersistentObject)
					return ConnectSourceToTarget(source, target);
			}

            // No connection formed, source and target did not pass the criteria of this ConnectionBuilder
			throw new System.InvalidOperationException();
		}
		#endregion
	}
	#endregion
}
