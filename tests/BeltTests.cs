/*
 * Drives the scene with text commands and checks the conveyor belt in two ways. First, it reads
 * the horizontal offset of the belt renderer's shared material texture, which must stay put during
 * the tutorial and advance at the belt's scrollSpeed once the tutorial is marked done. Second, it
 * inspects the belt's child SheepControllers, whose local x shows whether a bottle has been moved
 * off the line.
 */
using System.Linq;
using Example;
using UnityEngine;
using Velvomex.Ohsheep.Database;
using Velvomex.Ohsheep.Iso;
using Xunit;

namespace Tests
{
    public class BeltTests
    {
        [Fact]
        public void TheBeltScrollsOnlyWhileTheFactoryIsShown()
        {
            Scene scene = Play.NewPlayer();
            scene.Run("wait 2");
            // A new player is still in the tutorial, so two seconds leave the offset at exactly
            // zero.
            Assert.Equal(0f, Offset(scene));

            DatabaseManager.SetBool("TutorialCompletedKey", true);
            scene = Play.Restart();
            // Read after the restart, so only the two waited seconds count. At scroll speed s, the
            // offset must rise by 2s, checked to three decimals.
            float before = Offset(scene);
            scene.Run("wait 2");
            Assert.Equal(scene.belt.scrollSpeed * 2, Offset(scene) - before, 3);
        }

        [Fact]
        public void OneBottleDropsAfterEvery30To39ObjectsThatPass()
        {
            Scene scene = Play.NewPlayer();
            for (int i = 0; i < 40; i++) scene.Run("box");
            scene.Run("bottle", "wait 1");
            // Single also asserts that the bottle is the only belt child carrying a
            // SheepController.
            SheepController dropped = Bottles(scene).Single();
            Assert.Equal(1.5f, dropped.transform.localPosition.x, 3);
            Assert.True(dropped.isPickable);

            scene = Play.NewPlayer();
            // 29 bottles all stay at x 0. Adding 10 more, 39 in all, must leave exactly one past
            // it.
            for (int i = 0; i < 29; i++) scene.Run("bottle");
            scene.Run("wait 1");
            Assert.All(Bottles(scene), bottle => Assert.Equal(0f, bottle.transform.localPosition.x));
            for (int i = 0; i < 10; i++) scene.Run("bottle");
            scene.Run("wait 1");
            Assert.Single(Bottles(scene), bottle => bottle.transform.localPosition.x > 0);
        }

        private static float Offset(Scene scene)
        {
            return scene.belt.GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex").x;
        }

        private static SheepController[] Bottles(Scene scene)
        {
            Transform belt = scene.belt.transform;
            // GetComponent gives null for children without a SheepController, and those are
            // filtered out.
            return Enumerable.Range(0, belt.childCount).Select(i => belt.GetChild(i).GetComponent<SheepController>()).Where(b => b != null).ToArray();
        }
    }
}
