/*
 * Checks that ReadOnlyTextBox turns read-only and white only after its window handle exists, not
 * at construction.
 */
using System;
using System.Drawing;
using Xunit;

namespace CatChecker.Library.Tests
{
    public class ReadOnlyTextBoxTests
    {
        [Fact]
        public void becomesReadOnlyAndWhiteOnceItsHandleExists()
        {
            using (ReadOnlyTextBox box = new ReadOnlyTextBox())
            {
                Assert.False(box.ReadOnly);

                // Reading Handle forces the handle to be created.
                IntPtr handle = box.Handle;

                Assert.True(box.ReadOnly);
                Assert.Equal(Color.White.ToArgb(), box.BackColor.ToArgb());
            }
        }
    }
}
