using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace FemmeMerc.Tests
{
    // Each test adds the plugin as BepInEx does, in a new working folder, before the game's body catalog is available.
    public class FemmeMercPluginTests
    {
        /// <summary>
        /// Relative to the working folder, this is the path the stub BaseUnityPlugin builds as
        /// BepInEx/config/&lt;GUID&gt;.cfg.
        /// </summary>
        private const string ConfigPath = "BepInEx/config/com.alriVia.FemmeMerc.cfg";
        private const string Token = "ALRIVIA_SKIN_FEMMERCSKINDEFINITION_NAME";

        public FemmeMercPluginTests()
        {
            // Switching to a new empty folder keeps one test's config file from being read by the
            // next.
            Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
            // A new ResourceAvailability is not yet available, so anything queued through
            // CallWhenAvailable waits for this test's Register instead of running at once because
            // an earlier test already registered bodies.
            RoR2.BodyCatalog.availability = new RoR2.ResourceAvailability();
        }

        private static void AddPlugin()
        {
            new GameObject("BepInEx_Manager").AddComponent<FemmeMercPlugin>();
        }

        private static RoR2.SkinDef[] AddPluginAndMercenary()
        {
            AddPlugin();
            GameObject mercBody = RoR2.BodyCatalog.RegisterMercenary();
            // FindBodyIndex gives the body's place in the prefab array, and skins is built in that
            // same order.
            return RoR2.BodyCatalog.skins[(int)RoR2.BodyCatalog.FindBodyIndex(mercBody)];
        }

        // Checks a skin; its material and mesh pairs go on renderers 3, 4, ... of the Mercenary's model.
        private static void AssertSkin(RoR2.SkinDef skin, string name, string nameToken, RoR2.SkinDef baseSkin, params (string material, string mesh)[] parts)
        {
            // The Mercenary's model yields MercRenderer0 to 4 at indexes 0 to 4, so part 0 is
            // checked against MercRenderer3 and part 1 against MercRenderer4.
            Renderer[] renderers = skin.rootObject.GetComponentsInChildren<Renderer>(true);
            Assert.Equal(name, skin.name);
            Assert.Equal(nameToken, skin.nameToken);
            // Assert.Single fails unless there is exactly one base skin and returns it. Same then
            // requires the very game skin object, not an equal copy.
            Assert.Same(baseSkin, Assert.Single(skin.baseSkins));
            Assert.NotNull(skin.icon);
            // Both arrays must have one entry per part, so part i sets entry i of each.
            Assert.Equal(parts.Length, skin.rendererInfos.Length);
            Assert.Equal(parts.Length, skin.meshReplacements.Length);
            for (int i = 0; i < parts.Length; i++)
            {
                Assert.Equal(parts[i].material, skin.rendererInfos[i].defaultMaterial.name);
                Assert.Equal("Hopoo Games/Deferred/Standard", skin.rendererInfos[i].defaultMaterial.shader.name);
                Assert.Same(renderers[3 + i], skin.rendererInfos[i].renderer);
                Assert.Equal(parts[i].mesh, skin.meshReplacements[i].mesh.name);
                Assert.Same(renderers[3 + i], skin.meshReplacements[i].renderer);
            }
        }

        [Fact]
        public void MercBodyGetsShinobiAndAkumaSkins()
        {
            RoR2.SkinDef[] skins = AddPluginAndMercenary();

            // The game's two skins stay at 0 and 1; the added ones follow, Shinobi based on the
            // default skin and Akuma on the alt.
            Assert.Equal(4, skins.Length);
            AssertSkin(skins[2], "FemMercSkinDefinition", "Shinobi", skins[0], ("matMerc", "MercFemmeMesh"));
            AssertSkin(skins[3], "FemMercMonsoonSkinDefinition", "Akuma", skins[1], ("matMercMonsoon", "MercFemmeMeshMonsoon"));
        }

        [Fact]
        public void SwitchAtOneInTheConfigFileGivesTheJokeSkins()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigPath));
            // Written before the plugin is added, in the section and key format the stub
            // ConfigFile reads back, so the plugin's Bind finds 1 instead of the default.
            File.WriteAllText(ConfigPath, "[Set Bonus]\nEnable/Disable Something Dumb = 1\n");

            RoR2.SkinDef[] skins = AddPluginAndMercenary();

            Assert.Equal(4, skins.Length);
            // With the switch on, each skin gets a second part, the gold Spork on renderer 4, and
            // a different name and token.
            AssertSkin(skins[2], "FemMercSkinDefinition_Joke", "Shinobi, Wielder of the Golden Spork", skins[0], ("matMerc", "MercFemmeMesh"), ("matGold", "Spork"));
            AssertSkin(skins[3], "FemMercMonsoonSkinDefinition_Joke", "Akuma, Wielder of the Golden Spork", skins[1], ("matMercMonsoon", "MercFemmeMeshMonsoon"), ("matGold", "Spork"));
        }

        [Fact]
        public void MissingConfigFileIsWrittenWithTheSwitchOff()
        {
            AddPlugin();

            // The stub's Bind saves on every call, so the file exists as soon as the plugin has
            // bound its entry.
            string config = File.ReadAllText(ConfigPath);
            Assert.Contains("[Set Bonus]", config);
            Assert.Contains("## 0) Off / 1) On", config);
            Assert.Contains("Enable/Disable Something Dumb = 0", config);
            Assert.Equal(0, FemmeMercPlugin.setGS.Value);
        }

        [Fact]
        public void SkinDefAwakeRunsAgainOnceTheSkinsAreBuilt()
        {
            AddPluginAndMercenary();

            // A fresh SkinDef has no rootObject, so Awake, run by CreateInstance, throws. The test
            // expects that throw still to come once the plugin has built its skins.
            Assert.ThrowsAny<Exception>(() => ScriptableObject.CreateInstance<RoR2.SkinDef>());
        }

        [Fact]
        public void LanguageTokenIsSetAfterTheGameLoadsItsStrings()
        {
            AddPlugin();
            var english = new RoR2.Language("en");
            var french = new RoR2.Language("fr");

            // The stub LoadStrings clears the table, so the tokens checked below must be set after
            // it returns.
            english.LoadStrings();
            french.LoadStrings();

            Assert.Equal("Akuma", english.GetString(Token));
            Assert.Equal("Shinobi", french.GetString(Token));
        }

        [Fact]
        public void SkinThatCantBeAddedIsLoggedAndTheRestGoesOn()
        {
            TextWriter console = Console.Out;
            var log = new StringWriter();
            // The stub ManualLogSource writes to Console, so redirecting Console.Out catches the
            // plugin's warnings and errors. The finally block restores it even when a call throws.
            Console.SetOut(log);
            try
            {
                AddPlugin();
                // The catalog becomes available with only a CommandoBody and no MercBody, the case
                // the expected warnings and NullReferenceException cover.
                RoR2.BodyCatalog.Register(new GameObject("CommandoBody"));
            }
            finally
            {
                Console.SetOut(console);
            }

            // The "[Warning: Femme Merc]" prefix is the stub log format, with the Name from the
            // plugin's BepInPlugin attribute as source.
            Assert.Contains("[Warning: Femme Merc] Failed to add \"FemMercSkinDefinition\" skin to \"MercBody\"", log.ToString());
            Assert.Contains("[Warning: Femme Merc] Failed to add \"FemMercMonsoonSkinDefinition\" skin to \"MercBody\"", log.ToString());
            Assert.Contains("[Error: Femme Merc] System.NullReferenceException", log.ToString());
        }

        [Fact]
        public void AssemblyCarriesBothManualNetworkRegistrationAttributes()
        {
            Assembly assembly = typeof(FemmeMercPlugin).Assembly;

            // Both attributes are looked up on the plugin's assembly, one from each of the two
            // namespaces.
            Assert.NotNull(assembly.GetCustomAttribute<R2API.Utils.ManualNetworkRegistrationAttribute>());
            Assert.NotNull(assembly.GetCustomAttribute<EnigmaticThunder.Util.ManualNetworkRegistrationAttribute>());
        }
    }
}
