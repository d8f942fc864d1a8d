using System.Reflection;
using System.Windows.Forms;
using Gnerx.AppFramework;
using PELSAVIA.Core.Presentation;
using PELSAVIA.Player;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELSAVIA.Tests
{
    public class PlayerTests
    {
        internal static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>Calls a form's private handler as its event would.</summary>
        internal static object Call(object owner, string name, params object[] arguments)
        {
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, arguments);
        }

        [Fact]
        public void StartJoinsEngineAndImageControl()
        {
            using (var form = new FMMain())
            {
                var application = Field<GApplicationWinform>(form, "m_application");
                var engine = Assert.IsType<PELSAVIA.Player.Engine>(application.Controler);
                Assert.Same(application, engine.Application);
                var imageControl = Field<ImageControl>(form, "m_imageControl");
                Assert.Same(Field<BindingSource>(form, "bdsFactMedias"), imageControl.FactMedias);
                Assert.False(imageControl.IsEditable);
            }
        }
    }
}
