/*
 * Binder tests against a small Owner class. They check that binders read and write the owner's
 * fields and properties live, and that a wrong type, a missing member, a read-only target or a
 * value binder is rejected at bind time. They also check that the null-tolerant extension methods
 * return defaults when a binder is absent.
 */
using System;
using Fensanix.Foundation.Workflows.Parameters;
using Xunit;

namespace Fensanix.Tests.Services
{
    public class WorkflowParameterTests
    {
        private class Owner
        {
            public int Count;
            /// <summary>
            /// Private, so the binder must also reach non-public properties.
            /// </summary>
            private string Label { get; set; } = "a";
            /// <summary>
            /// Getter only, which a ReadWriteBinder rejects.
            /// </summary>
            public string ReadOnlyText { get { return "r"; } }
        }

        [Fact]
        public void Binders_ReadAndWriteTheOwnersMembers()
        {
            var owner = new Owner { Count = 1 };
            // The third argument names the member on owner that the binder reads.
            var input = new ReadOnlyBinder<int>("In", owner, "Count");
            var output = new ReadWriteBinder<string>("Out", owner, "Label");

            owner.Count = 5;
            Assert.Equal(5, (int)input);          // re-read on every Get
            output.Set("b");
            Assert.Equal("b", output.Get());
            Assert.Equal(7, ReadOnlyBinder.Make("C", 7).Get());
        }

        [Fact]
        public void Binders_RejectWrongTypesAndMembers()
        {
            var owner = new Owner();
            // Count is an int, so a long binder fails with FieldAccessException.
            Assert.Throws<FieldAccessException>(() => new ReadOnlyBinder<long>("In", owner, "Count"));
            Assert.Throws<MissingMemberException>(() => new ReadOnlyBinder<int>("In", owner, "Nothing"));
            Assert.Throws<MemberAccessException>(() => new ReadWriteBinder<string>("Out", owner, "ReadOnlyText"));
            // A ValueBinder holds its own value and refuses to bind to any member.
            Assert.Throws<NotSupportedException>(() => new ValueBinder<int>("V", 1).BindToMember(owner, null));

            var bound = new ReadOnlyBinder<int>("In", owner, "Count");
            // Rebinding to a string with a null member name fails, and the earlier binding to
            // owner.Count stays in effect.
            Assert.Throws<ArgumentException>(() => bound.BindToMember("text", null));
            owner.Count = 3;
            Assert.Equal(3, bound.Get());         // failed rebind keeps the old binding
        }

        [Fact]
        public void Extensions_TolerateMissingBinders()
        {
            ReadOnlyBinder<int> none = null;
            ReadWriteBinder<string> noText = null;
            Assert.Equal(0, none.GetValueOrDefault());
            Assert.Null(noText.GetValueOrNull());
            // A binder holding a null string reports no value.
            Assert.False(new ReadOnlyBinder<string>("S", (string)null).HasValue());
        }
    }
}
