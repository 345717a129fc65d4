using System;
using dratenix.Dsl;
using Microsoft.VisualStudio.Modeling;
using Xunit;

namespace dratenix.Tests.Dsl
{
	[Collection(DslTestModel.Collection)]
	public class ConnectionBuilderTests
	{
		[Fact]
		public void AssociationJoinsPersistentObjectsOnly()
		{
			using (DslTestModel m = new DslTestModel().Build(withDiagram: false))
			{
				Assert.True(ConnectAssociation.CanAcceptSourceAndTarget(m.Employee, m.Employee));
				Assert.False(ConnectAssociation.CanAcceptSourceAndTarget(m.Company, m.Employee));
				Assert.False(ConnectAssociation.CanAcceptSourceAndTarget(m.Employee, m.Company));
				Assert.Throws<InvalidOperationException>(() => m.Do(() => ConnectAssociation.Connect(m.Employee, m.Note)));
			}
		}

		[Fact]
		public void ContainmentStartsAtAnyTypeAndEndsAtAPersistentObject()
		{
			using (DslTestModel m = new DslTestModel().Build(withDiagram: false))
			{
				Assert.True(ConnectContainment.CanAcceptSourceAndTarget(m.Company, m.Manager));
				Assert.True(ConnectContainment.CanAcceptSourceAndTarget(m.Employee, m.Department));
				Assert.False(ConnectContainment.CanAcceptSourceAndTarget(m.Department, m.Company));
				Assert.False(ConnectContainment.CanAcceptSource(m.Note));
			}
		}

		[Fact]
		public void GeneralizationRefusesASecondSuperclassAndADuplicate()
		{
			using (DslTestModel m = new DslTestModel().Build(withDiagram: false))
			{
				Assert.False(ConnectGeneralization.CanAcceptSourceAndTarget(m.Department, m.Manager));
				Assert.False(ConnectGeneralization.CanAcceptSourceAndTarget(m.Employee, m.Manager));
				Assert.False(ConnectGeneralization.CanAcceptSourceAndTarget(m.Company, m.Department));
				Assert.True(ConnectGeneralization.CanAcceptSourceAndTarget(m.Manager, m.Department));
				Assert.Throws<InvalidOperationException>(() => m.Do(() => ConnectGeneralization.Connect(m.Department, m.Manager)));
			}
		}

		[Fact]
		public void CommentLinkGoesFromACommentToATypeOnce()
		{
			using (DslTestModel m = new DslTestModel().Build(withDiagram: false))
			{
				Assert.True(ConnectCommentsReferenceTypes.CanAcceptSourceAndTarget(m.Note, m.Company));
				Assert.False(ConnectCommentsReferenceTypes.CanAcceptSourceAndTarget(m.Note, m.Employee));
				Assert.False(ConnectCommentsReferenceTypes.CanAcceptSourceAndTarget(m.Employee, m.Company));
				ElementLink link = null;
				m.Do(() => link = ConnectCommentsReferenceTypes.Connect(m.Note, m.Company));
				Assert.IsType<CommentsReferencePersistentObjectBases>(link);
				Assert.Equal(2, m.Note.Subjects.Count);
			}
		}
	}
}
