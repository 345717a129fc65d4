using System;
using dratenix.Dsl;
using Xunit;

namespace dratenix.Tests.Dsl
{
	// What the connection tools' test (DiagramTests) leaves to the builders themselves: ends of a kind they refuse, and
	// Connect on a pair they refuse.
	[Collection(DslTestModel.Collection)]
	public class ConnectionBuilderTests
	{
		[Fact]
		public void BuildersRefuseEndsOfTheWrongKindAndConnectThrowsOnARefusedPair()
		{
			using (DslTestModel m = new DslTestModel().Build(withDiagram: false))
			{
				// The Can... checks answer false for a refused pair, while Connect on a refused
				// pair throws. The exception leaves Do before Commit, so the transaction is
				// disposed uncommitted.
				Assert.False(ConnectAssociation.CanAcceptSourceAndTarget(m.Employee, m.Company));
				Assert.False(ConnectContainment.CanAcceptSource(m.Note));
				Assert.False(ConnectGeneralization.CanAcceptSourceAndTarget(m.Company, m.Department));
				Assert.False(ConnectCommentsReferenceTypes.CanAcceptSourceAndTarget(m.Employee, m.Company));
				Assert.Throws<InvalidOperationException>(() => m.Do(() => ConnectAssociation.Connect(m.Employee, m.Note)));
				// Manager has its superclass (Employee) already.
				Assert.Throws<InvalidOperationException>(() => m.Do(() => ConnectGeneralization.Connect(m.Department, m.Manager)));
			}
		}
	}
}
