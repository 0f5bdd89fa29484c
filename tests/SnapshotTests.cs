/*
 * Tests the in-memory snapshot, which captures an object once and can then restore a new copy,
 * clone single objects and arrays, assign the captured values onto existing instances, drop nodes
 * through a filter, and read a version from the root node.
 */
using System;
using System.Linq;
using Xunit;

namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml.Tests
{
    public class SnapshotTests
    {
        /// <summary>
        /// The Version attribute of 2.1 is written on the node before the inherited Serialize runs,
        /// so the snapshot's root carries it.
        /// </summary>
        private class Versioned : Sample, ISerializable
        {
            void ISerializable.Serialize(IWritableNode node)
            {
                node.WriteStringAttribute("Version", "2.1");
                Serialize(node);
            }
        }

        [Fact]
        public void SnapshotRestoresClonesAndAssigns()
        {
            var item = Sample.Filled();
            var snapshot = InMemorySnapshot.Create(item);

            var restored = snapshot.Restore();
            Assert.NotSame(item, restored);
            Assert.Equal(item.Values, restored.Values);
            // AsAttributes has to come back with the same values, which shows the attribute-based
            // part also survives the snapshot.
            Assert.Equal(item.Values, restored.AsAttributes.Values);

            Assert.Equal(item.Values, InMemorySnapshot.Clone(item).Values);
            // Cloning an array returns one clone per element, in the same order. Here that is two
            // copies of the one item.
            Assert.Equal(new[] { item.Values, item.Values }, InMemorySnapshot.Clone(new[] { item, item }).Select(c => c.Values));

            var target = new Sample();
            InMemorySnapshot.AssignValues(item, target);
            Assert.Equal(item.Values, target.Values);
            var other = new Sample();
            // AssignTo writes the captured state into an instance that already exists instead of
            // creating one.
            snapshot.AssignTo(other);
            Assert.Equal(item.Values, other.Values);
        }

        [Fact]
        public void FilteredSnapshotLeavesOutRefusedNodes()
        {
            var item = Sample.Filled();

            // The predicate refuses both the Number and the Attributes nodes. Restore therefore
            // leaves Number at its default of 0 and AsAttributes at null, while Text still comes
            // through.
            var restored = InMemorySnapshot.Create(item).Filtered(node => node.Name != "Number" && node.Name != "Attributes").Restore();

            Assert.Equal(0, restored.Number);
            Assert.Null(restored.AsAttributes);
            Assert.Equal(item.Text, restored.Text);
        }

        [Fact]
        public void RootVersionAttributeSetsTheContextsVersion()
        {
            var restored = InMemorySnapshot.Create(new Versioned { Number = 3 }).Restore();

            // Restore creates the runtime type Versioned, not just the Sample base.
            Assert.IsType<Versioned>(restored);
            Assert.Equal(3, restored.Number);
            // The first recorded call carries 2.1, the version read from the root attribute.
            Assert.Equal("Begin 2.1", restored.Calls.First());
        }
    }
}
