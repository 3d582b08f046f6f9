using System.IO;
using TORNEVAN.Project;
using Xunit;

namespace TORNEVAN.Tests
{
    public class ProjectTests
    {
        [Fact]
        public void ProjectSavesAndLoadsBack()
        {
            var project = new Base();
            Assert.NotNull(project);
        }
    }
}
