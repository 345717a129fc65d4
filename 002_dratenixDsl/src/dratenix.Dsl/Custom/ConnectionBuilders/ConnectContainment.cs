namespace dratenix.Dsl
{
    #region ConnectContainment ConnectionBuilder

    /// <summary>
	/// Connects a PersistentObjectBase instance to a PersistentObject instance with a Containment.
    /// </summary>
    public static class ConnectContainment
	{
		#region Connect action

		/// <summary>
		/// Connects source PersistentObjectBase to target PersistentObject instance.
		/// </summary>
		/// <param name="source">PersistentObjectBase source instance.</param>
		/// <param name="target">PersistentObject target instance.</param>
		/// <returns>Containment instance connecting specified source and target instances.</returns>
		private static Microsoft.VisualStudio.Modeling.ElementLink ConnectSourceToTarget(Microsoft.VisualStudio.Modeling.ModelElement source, Microsoft.VisualStudio.Modeling.ModelElement target)
		{
            PersistentObjectBase sourcePersistentObject = (PersistentObjectBase)source;
            PersistentObject targetPersistentObject = (PersistentObject)target;

			Containment containment = new Containment(sourcePersistentObject, targetPersistentObject);
			if (Microsoft.VisualStudio.Modeling.DomainClassInfo.HasNameProperty(containment))
			{
				Microsoft.VisualStudio.Modeling.DomainClassInfo.SetUniqueName(containment);
			}
			containment.SetAutoSourceRoleName();
			containment.SetAutoTargetRoleName();
            containment.SetAutoName();
			return containment;
		}
		#endregion

		#region Connect function support

		/// <summary>
		/// Checks if specified candidate can be a source in a new ConnectionBuilder to be created.
		/// </summary>
		/// <param name="candidate">Candidate source model element.</param>
        /// <returns><see langword="true"/> if specified model element can be a source in a new connection created by this ConnectionBuilder.</returns>
		public static bool CanAcceptSource(Microsoft.VisualStudio.Modeling.ModelElement candidate)
		{
            if (candidate == null)
                return false;
            if (candidate is PersistentObjectBase)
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

			if (candidateSource is PersistentObjectBase && candidateTarget is PersistentObject)
				return true;

			return false;
		}
		/// <summary>
		/// Connects specified model elements.
		/// </summary>
        /// <returns><see cref="Microsoft.VisualStudio.Modeling.ElementLink"/> instance linking specified candidateSource as source element with specified candidateTarget instance as target element.</returns>
		/// <remarks>
		/// Source and target are reuqired to satisfy the constraints as defined in <see cref="ConnectContainment.CanAcceptSourceAndTarget"/> method,
		/// otherwise <see cref="System.InvalidOperationException"/> is thrown in case specified elements doe not satisfy that condition.
		/// </remarks>
		/// <exception cref="System.ArgumentNullException">If <paramref name="source"/> model element instance is <see langword="null"/>.</exception>
		/// <exception cref="System.ArgumentNullException">If <paramref name="target"/> model element instance is <see langword="null"/>.</exception>
		/// <exception cref="System.InvalidOperationException">
		/// If specified source and target model elements can not be connected with a ConnectionBuilder connection created by this 
		///  <see cref="ConnectContainment"/> ConnectionBuilder.
		/// </exception>
		/// <seealso cref="ConnectContainment.CanAcceptSourceAndTarget"/>
		public static Microsoft.VisualStudio.Modeling.ElementLink Connect(Microsoft.VisualStudio.Modeling.ModelElement source, Microsoft.VisualStudio.Modeling.ModelElement target)
		{
			if(source == null)
				throw new System.ArgumentNullException("source");
			if(target == null)
				throw new System.ArgumentNullException("target");

			// Validate source and target for the constraints defined in this ConnectionBuilder.
			if(CanAcceptSourceAndTarget(source, target))
			{
				if (source is PersistentObjectBase && target is PersistentObject)
					return ConnectSourceToTarget(source, target);
			}

            // No connection formed, source and target did not pass the criteria of this ConnectionBuilder
			throw new System.InvalidOperationException();
		}
		#endregion
	}
	#endregion
}
