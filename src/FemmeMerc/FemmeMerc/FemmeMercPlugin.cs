/*
 * Adds female Mercenary skins to the game's MercBody character, using meshes, materials and icons
 * from an asset bundle embedded in this assembly. Awake binds the config entry and publishes the
 * instance and logger. Start then loads the bundle, swaps the bundle materials' shaders for the
 * game's deferred standard shader, hooks language loading, and defers skin creation until the body
 * catalog is available. When the catalog is ready, SkinDef.Awake is briefly replaced with an empty
 * method while two SkinDefs are built and appended to the Merc model's skin controller. The config
 * value picks either the plain pair or the pair that adds a gold spork renderer, and each builder
 * logs and swallows its own failure.
 */
using BepInEx;
using BepInEx.Configuration;
using System;
using System.Collections.Generic;
using System.Reflection;
using MonoMod.RuntimeDetour;
using UnityEngine;

[assembly: R2API.Utils.ManualNetworkRegistration]
[assembly: EnigmaticThunder.Util.ManualNetworkRegistration]

namespace FemmeMerc
{
    /// <summary>
    /// BepInEx loads this plugin under the given GUID, name and version, and Unity drives it
    /// through Awake and then Start.
    /// </summary>
    [BepInPlugin("com.alriVia.FemmeMerc", "Femme Merc", "1.1.4")]
    public class FemmeMercPlugin : BaseUnityPlugin
    {
        /// <summary>
        /// Holds the bundle materials whose shader ReplaceShaders swapped; one entry is added per
        /// call, so one Start adds three.
        /// </summary>
        private static readonly List<Material> materialsWithRoRShader = new List<Material>();
        /// <summary>
        /// Set in Awake; the skin builders log their failures through InstanceLogger, so they
        /// depend on Awake having run first.
        /// </summary>
        internal static FemmeMercPlugin Instance { get; private set; }
        internal static BepInEx.Logging.ManualLogSource InstanceLogger { get; private set; }
        /// <summary>
        /// Bound in Awake under "Set Bonus". BodyCatalogInit builds the spork skins only when the
        /// value is exactly 1; 0, and any other number such as 2 or -1, gives the plain skins.
        /// </summary>
        public static ConfigEntry<int> setGS { get; set; }
        /// <summary>
        /// Loaded once in Start and never unloaded; ReplaceShaders and every skin builder read
        /// assets from it, so all of them need Start to have loaded it first.
        /// </summary>
        private static AssetBundle assetBundle;


        /// <summary>
        /// The order matters: ReplaceShaders needs the bundle already loaded, and the deferred
        /// catalog callback reads setGS, which Awake bound earlier because Unity calls Awake before
        /// Start.
        /// </summary>
        void Start()
        {
            // The embedded resource is addressed by the assembly's root namespace prefix plus the
            // bundle's resource name.
            using (var assetStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("FemmeMerc." + "alriviafemmemerc"))
            {
                assetBundle = AssetBundle.LoadFromStream(assetStream);
            }

            // CallWhenAvailable runs BodyCatalogInit once the body catalog has been built, so
            // FindBodyPrefab, FindBodyIndex and the catalog's skin table exist when the skins are
            // added.
            RoR2.BodyCatalog.availability.CallWhenAvailable(BodyCatalogInit);

            // MonoMod detour on Language.LoadStrings; the hook receives the original method as
            // orig, so LanguageLoadStrings can let the game load its own strings before it writes
            // its token.
            new MonoMod.RuntimeDetour.Hook(typeof(RoR2.Language).GetMethod(nameof(RoR2.Language.LoadStrings)), new Action<Action<RoR2.Language>, RoR2.Language>(LanguageLoadStrings)).Apply();

            ReplaceShaders();
        }

        /// <summary>
        /// Runs before Start: binds the config entry that BodyCatalogInit later reads and publishes
        /// the instance and the logger used by the skin builders' error handling.
        /// </summary>
        void Awake()
        {
            setGS = base.Config.Bind<int>("Set Bonus", "Enable/Disable Something Dumb", 0, "0) Off / 1) On");
            Instance = this;
            InstanceLogger = Logger;
        }

        /// <summary>
        /// Points each of the three skin materials at the game's deferred standard shader, looked
        /// up by name at runtime, so they render with the game's own shader rather than the one
        /// stored in the bundle.
        /// </summary>
        private static void ReplaceShaders()
        {
            materialsWithRoRShader.Add(LoadMaterialWithReplacedShader("Assets/merc/matMerc.mat", "Hopoo Games/Deferred/Standard"));
            materialsWithRoRShader.Add(LoadMaterialWithReplacedShader("Assets/merc/matMercMonsoon.mat", "Hopoo Games/Deferred/Standard"));
            materialsWithRoRShader.Add(LoadMaterialWithReplacedShader("Assets/merc/matGold.mat", "Hopoo Games/Deferred/Standard"));
        }

        /// <summary>
        /// Changes the shader on the loaded material object itself and returns that same object,
        /// which is what gets stored in the list.
        /// </summary>
        private static Material LoadMaterialWithReplacedShader(string materialPath, string shaderName)
        {
            var material = assetBundle.LoadAsset<Material>(materialPath);
            material.shader = Shader.Find(shaderName);
            return material;
        }

        /// <summary>
        /// Replacement for Language.LoadStrings that calls the original first, so the game's
        /// strings are in place before the skin-name token is written over them.
        /// </summary>
        private static void LanguageLoadStrings(Action<RoR2.Language> orig, RoR2.Language self)
        {
            orig(self);

            // Lowercasing means a name like "EN" also takes the English branch; any other language
            // name falls to the default case.
            var language = self.name.ToLower();
            switch (language)
            {
                case "en":
                    self.SetStringByToken("ALRIVIA_SKIN_FEMMERCSKINDEFINITION_NAME", "Shinobi");
                    self.SetStringByToken("ALRIVIA_SKIN_FEMMERCSKINDEFINITION_NAME", "Akuma");
                    self.SetStringByToken("ALRIVIA_SKIN_FEMMERCSKINDEFINITION_NAME", "Shinobi");
                    self.SetStringByToken("ALRIVIA_SKIN_FEMMERCSKINDEFINITION_NAME", "Akuma");
                    break;
                default:
                    self.SetStringByToken("ALRIVIA_SKIN_FEMMERCSKINDEFINITION_NAME", "Shinobi");
                    break;
            }
        }

        /// <summary>
        /// Empty replacement for SkinDef.Awake: it never calls orig, so while the hook is applied a
        /// SkinDef's Awake body does not run at all.
        /// </summary>
        private static void Nothing(Action<RoR2.SkinDef> orig, RoR2.SkinDef self)
        {
        }

        /// <summary>
        /// Applies the Awake hook before any SkinDef is created, so ScriptableObject.CreateInstance
        /// does not run SkinDef.Awake on an instance whose fields are still empty. The hook is
        /// undone afterwards so later SkinDefs behave normally.
        /// </summary>
        private static void BodyCatalogInit()
        {
            // SkinDef.Awake is a non-public instance method, hence the binding flags; without them
            // GetMethod would not find it.
            var hook = new Hook(typeof(RoR2.SkinDef).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic), new Action<Action<RoR2.SkinDef>, RoR2.SkinDef>(Nothing));
            hook.Apply();

            // Only exactly 1 selects the spork pair. In both branches the default-based skin is
            // added before the Monsoon one, so they take consecutive slots in that order.
            if (setGS.Value == 1)
            {
                AddMercBodyFemMercSkinDefinition_JokeSkin();
                AddMercBodyFemMercMonsoonSkinDefinition_JokeSkin();
            }
            else
            {
                AddMercBodyFemMercSkinDefinitionSkin();
                AddMercBodyFemMercMonsoonSkinDefinitionSkin();
            }

            // Reached even when a skin fails, because each builder catches its own exceptions.
            hook.Undo();
        }

        /// <summary>
        /// Builds the plain skin based on the model's first skin and appends it to the Merc skin
        /// list. It needs at least one existing skin (skins[0]) and at least four renderers
        /// (renderers[3]); otherwise indexing throws, the catch logs a warning and the exception,
        /// and no skin is added.
        /// </summary>
        private static void AddMercBodyFemMercSkinDefinitionSkin()
        {
            string bodyName = "MercBody";
            string skinName = "FemMercSkinDefinition";

            try
            {
                // From body prefab to model: the ModelLocator gives the model transform, whose
                // GameObject carries the skin controller and the renderers.
                GameObject bodyPrefab = RoR2.BodyCatalog.FindBodyPrefab(bodyName);
                RoR2.ModelLocator modelLocator = bodyPrefab.GetComponent<RoR2.ModelLocator>();
                GameObject model = modelLocator.modelTransform.gameObject;
                RoR2.ModelSkinController skinController = model.GetComponent<RoR2.ModelSkinController>();
                // Passing true includes inactive children, so the renderer indices used below also
                // count disabled renderers.
                Renderer[] renderers = model.GetComponentsInChildren<Renderer>(true);

                // Created while BodyCatalogInit's empty Awake hook is applied, so SkinDef.Awake
                // does not run here.
                RoR2.SkinDef MercBodyFemMercSkinDefinitionSkin = ScriptableObject.CreateInstance<RoR2.SkinDef>();

                MercBodyFemMercSkinDefinitionSkin.icon = assetBundle.LoadAsset<Sprite>(@"Assets\SkinMods\FemmeMerc\Icons\FemMercSkinDefinitionIcon.png");

                MercBodyFemMercSkinDefinitionSkin.name = skinName;
                MercBodyFemMercSkinDefinitionSkin.nameToken = "Shinobi";
                MercBodyFemMercSkinDefinitionSkin.rootObject = model;
                // Uses the controller's first existing skin as the base, so skins[0] must exist
                // before this skin is appended.
                MercBodyFemMercSkinDefinitionSkin.baseSkins = new RoR2.SkinDef[]
                {
                    skinController.skins[0]
                };
                // No unlockable is assigned, so nothing has to be unlocked for this skin.
                MercBodyFemMercSkinDefinitionSkin.unlockableDef = null;
                MercBodyFemMercSkinDefinitionSkin.gameObjectActivations = new RoR2.SkinDef.GameObjectActivation[]
                {
                };
                MercBodyFemMercSkinDefinitionSkin.rendererInfos = new RoR2.CharacterModel.RendererInfo[]
                {
                    new RoR2.CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/merc/matMerc.mat"),
                        defaultShadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[3]
                    }
                };
                // The mesh replacement targets the same renderers[3] as the renderer info, so the
                // new mesh and its material apply to one renderer.
                MercBodyFemMercSkinDefinitionSkin.meshReplacements = new RoR2.SkinDef.MeshReplacement[]
                {
                    new RoR2.SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>(@"Assets\SkinMods\FemmeMerc\Meshes\MercFemmeMesh.mesh"),
                        renderer = renderers[3]
                    }
                };
                MercBodyFemMercSkinDefinitionSkin.minionSkinReplacements = new RoR2.SkinDef.MinionSkinReplacement[]
                {
                };
                MercBodyFemMercSkinDefinitionSkin.projectileGhostReplacements = new RoR2.SkinDef.ProjectileGhostReplacement[]
                {
                };

                // Array.Resize allocates a longer array and copies the old skins into it, then the
                // new skin fills the last slot; with 2 existing skins the array grows to 3 and
                // this skin lands at index 2.
                Array.Resize(ref skinController.skins, skinController.skins.Length + 1);
                skinController.skins[skinController.skins.Length - 1] = MercBodyFemMercSkinDefinitionSkin;
                // Resize left the controller holding a new array, so the catalog's entry for this
                // body is pointed at it as well; otherwise BodyCatalog.skins would keep the old,
                // shorter array.
                RoR2.BodyCatalog.skins[(int)RoR2.BodyCatalog.FindBodyIndex(bodyPrefab)] = skinController.skins;
            }
            catch (Exception e)
            {
                // Logged but not rethrown, so BodyCatalogInit goes on to the next skin and still
                // undoes the hook.
                FemmeMercPlugin.InstanceLogger.LogWarning($"Failed to add \"{skinName}\" skin to \"{bodyName}\"");
                FemmeMercPlugin.InstanceLogger.LogError(e);
            }
        }

        /// <summary>
        /// Same steps as the plain skin, but based on skins[1] and using the Monsoon material and
        /// mesh, so the model needs at least two existing skins.
        /// </summary>
        private static void AddMercBodyFemMercMonsoonSkinDefinitionSkin()
        {
            string bodyName = "MercBody";
            string skinName = "FemMercMonsoonSkinDefinition";

            try
            {
                GameObject bodyPrefab = RoR2.BodyCatalog.FindBodyPrefab(bodyName);
                RoR2.ModelLocator modelLocator = bodyPrefab.GetComponent<RoR2.ModelLocator>();
                GameObject model = modelLocator.modelTransform.gameObject;
                RoR2.ModelSkinController skinController = model.GetComponent<RoR2.ModelSkinController>();
                Renderer[] renderers = model.GetComponentsInChildren<Renderer>(true);

                RoR2.SkinDef MercBodyFemMercMonsoonSkinDefinitionSkin = ScriptableObject.CreateInstance<RoR2.SkinDef>();

                MercBodyFemMercMonsoonSkinDefinitionSkin.icon = assetBundle.LoadAsset<Sprite>(@"Assets\SkinMods\FemmeMerc\Icons\FemMercMonsoonSkinDefinitionIcon.png");

                MercBodyFemMercMonsoonSkinDefinitionSkin.name = skinName;
                MercBodyFemMercMonsoonSkinDefinitionSkin.nameToken = "Akuma";
                MercBodyFemMercMonsoonSkinDefinitionSkin.rootObject = model;
                // skins[1] is still the original second skin, because new skins are only ever
                // appended after the existing ones.
                MercBodyFemMercMonsoonSkinDefinitionSkin.baseSkins = new RoR2.SkinDef[]
                {
                    skinController.skins[1]
                };
                MercBodyFemMercMonsoonSkinDefinitionSkin.unlockableDef = null;
                MercBodyFemMercMonsoonSkinDefinitionSkin.gameObjectActivations = new RoR2.SkinDef.GameObjectActivation[]
                {
                };
                MercBodyFemMercMonsoonSkinDefinitionSkin.rendererInfos = new RoR2.CharacterModel.RendererInfo[]
                {
                    new RoR2.CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/merc/matMercMonsoon.mat"),
                        defaultShadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[3]
                    }
                };
                MercBodyFemMercMonsoonSkinDefinitionSkin.meshReplacements = new RoR2.SkinDef.MeshReplacement[]
                {
                    new RoR2.SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>(@"Assets\SkinMods\FemmeMerc\Meshes\MercFemmeMeshMonsoon.mesh"),
                        renderer = renderers[3]
                    }
                };
                MercBodyFemMercMonsoonSkinDefinitionSkin.minionSkinReplacements = new RoR2.SkinDef.MinionSkinReplacement[]
                {
                };
                MercBodyFemMercMonsoonSkinDefinitionSkin.projectileGhostReplacements = new RoR2.SkinDef.ProjectileGhostReplacement[]
                {
                };

                // Runs after the default builder: with 2 original skins this lands at index 3, or
                // at index 2 if the default skin failed.
                Array.Resize(ref skinController.skins, skinController.skins.Length + 1);
                skinController.skins[skinController.skins.Length - 1] = MercBodyFemMercMonsoonSkinDefinitionSkin;
                RoR2.BodyCatalog.skins[(int)RoR2.BodyCatalog.FindBodyIndex(bodyPrefab)] = skinController.skins;
            }
            catch (Exception e)
            {
                FemmeMercPlugin.InstanceLogger.LogWarning($"Failed to add \"{skinName}\" skin to \"{bodyName}\"");
                FemmeMercPlugin.InstanceLogger.LogError(e);
            }
        }

        /// <summary>
        /// The plain skin plus a second renderer: renderers[4] gets the gold material and the spork
        /// mesh, so the model needs at least five renderers.
        /// </summary>
        private static void AddMercBodyFemMercSkinDefinition_JokeSkin()
        {
            string bodyName = "MercBody";
            string skinName = "FemMercSkinDefinition_Joke";

            try
            {
                GameObject bodyPrefab = RoR2.BodyCatalog.FindBodyPrefab(bodyName);
                RoR2.ModelLocator modelLocator = bodyPrefab.GetComponent<RoR2.ModelLocator>();
                GameObject model = modelLocator.modelTransform.gameObject;
                RoR2.ModelSkinController skinController = model.GetComponent<RoR2.ModelSkinController>();
                Renderer[] renderers = model.GetComponentsInChildren<Renderer>(true);

                RoR2.SkinDef MercBodyFemMercSkinDefinition_JokeSkin = ScriptableObject.CreateInstance<RoR2.SkinDef>();

                MercBodyFemMercSkinDefinition_JokeSkin.icon = assetBundle.LoadAsset<Sprite>(@"Assets\SkinMods\FemmeMerc\Icons\FemMercSkinDefinition_JokeIcon.png");

                MercBodyFemMercSkinDefinition_JokeSkin.name = skinName;
                MercBodyFemMercSkinDefinition_JokeSkin.nameToken = "Shinobi, Wielder of the Golden Spork";
                MercBodyFemMercSkinDefinition_JokeSkin.rootObject = model;
                MercBodyFemMercSkinDefinition_JokeSkin.baseSkins = new RoR2.SkinDef[]
                {
                    skinController.skins[0]
                };
                MercBodyFemMercSkinDefinition_JokeSkin.unlockableDef = null;
                MercBodyFemMercSkinDefinition_JokeSkin.gameObjectActivations = new RoR2.SkinDef.GameObjectActivation[]
                {
                };
                // Two renderer infos that pair with the two mesh replacements below: index 3 for
                // the body, index 4 for the spork.
                MercBodyFemMercSkinDefinition_JokeSkin.rendererInfos = new RoR2.CharacterModel.RendererInfo[]
                {
                    new RoR2.CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/merc/matMerc.mat"),
                        defaultShadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[3]
                    },
                    new RoR2.CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/merc/matGold.mat"),
                        defaultShadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[4]
                    }
                };
                MercBodyFemMercSkinDefinition_JokeSkin.meshReplacements = new RoR2.SkinDef.MeshReplacement[]
                {
                    new RoR2.SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>(@"Assets\SkinMods\FemmeMerc\Meshes\MercFemmeMesh.mesh"),
                        renderer = renderers[3]
                    },
                    new RoR2.SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>(@"Assets\SkinMods\FemmeMerc\Meshes\Spork.mesh"),
                        renderer = renderers[4]
                    }
                };
                MercBodyFemMercSkinDefinition_JokeSkin.minionSkinReplacements = new RoR2.SkinDef.MinionSkinReplacement[]
                {
                };
                MercBodyFemMercSkinDefinition_JokeSkin.projectileGhostReplacements = new RoR2.SkinDef.ProjectileGhostReplacement[]
                {
                };

                Array.Resize(ref skinController.skins, skinController.skins.Length + 1);
                skinController.skins[skinController.skins.Length - 1] = MercBodyFemMercSkinDefinition_JokeSkin;
                RoR2.BodyCatalog.skins[(int)RoR2.BodyCatalog.FindBodyIndex(bodyPrefab)] = skinController.skins;
            }
            catch (Exception e)
            {
                FemmeMercPlugin.InstanceLogger.LogWarning($"Failed to add \"{skinName}\" skin to \"{bodyName}\"");
                FemmeMercPlugin.InstanceLogger.LogError(e);
            }
        }

        /// <summary>
        /// Monsoon counterpart of the spork skin: based on skins[1], with the Monsoon material and
        /// mesh on renderers[3] and the gold spork on renderers[4].
        /// </summary>
        private static void AddMercBodyFemMercMonsoonSkinDefinition_JokeSkin()
        {
            string bodyName = "MercBody";
            string skinName = "FemMercMonsoonSkinDefinition_Joke";

            try
            {
                GameObject bodyPrefab = RoR2.BodyCatalog.FindBodyPrefab(bodyName);
                RoR2.ModelLocator modelLocator = bodyPrefab.GetComponent<RoR2.ModelLocator>();
                GameObject model = modelLocator.modelTransform.gameObject;
                RoR2.ModelSkinController skinController = model.GetComponent<RoR2.ModelSkinController>();
                Renderer[] renderers = model.GetComponentsInChildren<Renderer>(true);

                RoR2.SkinDef MercBodyFemMercMonsoonSkinDefinition_JokeSkin = ScriptableObject.CreateInstance<RoR2.SkinDef>();

                MercBodyFemMercMonsoonSkinDefinition_JokeSkin.icon = assetBundle.LoadAsset<Sprite>(@"Assets\SkinMods\FemmeMerc\Icons\FemMercMonsoonSkinDefinition_JokeIcon.png");

                MercBodyFemMercMonsoonSkinDefinition_JokeSkin.name = skinName;
                MercBodyFemMercMonsoonSkinDefinition_JokeSkin.nameToken = "Akuma, Wielder of the Golden Spork";
                MercBodyFemMercMonsoonSkinDefinition_JokeSkin.rootObject = model;
                MercBodyFemMercMonsoonSkinDefinition_JokeSkin.baseSkins = new RoR2.SkinDef[]
                {
                    skinController.skins[1]
                };
                MercBodyFemMercMonsoonSkinDefinition_JokeSkin.unlockableDef = null;
                MercBodyFemMercMonsoonSkinDefinition_JokeSkin.gameObjectActivations = new RoR2.SkinDef.GameObjectActivation[]
                {
                };
                MercBodyFemMercMonsoonSkinDefinition_JokeSkin.rendererInfos = new RoR2.CharacterModel.RendererInfo[]
                {
                    new RoR2.CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/merc/matMercMonsoon.mat"),
                        defaultShadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[3]
                    },
                    new RoR2.CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/merc/matGold.mat"),
                        defaultShadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[4]
                    }
                };
                MercBodyFemMercMonsoonSkinDefinition_JokeSkin.meshReplacements = new RoR2.SkinDef.MeshReplacement[]
                {
                    new RoR2.SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>(@"Assets\SkinMods\FemmeMerc\Meshes\MercFemmeMeshMonsoon.mesh"),
                        renderer = renderers[3]
                    },
                    new RoR2.SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>(@"Assets\SkinMods\FemmeMerc\Meshes\Spork.mesh"),
                        renderer = renderers[4]
                    }
                };
                MercBodyFemMercMonsoonSkinDefinition_JokeSkin.minionSkinReplacements = new RoR2.SkinDef.MinionSkinReplacement[]
                {
                };
                MercBodyFemMercMonsoonSkinDefinition_JokeSkin.projectileGhostReplacements = new RoR2.SkinDef.ProjectileGhostReplacement[]
                {
                };

                // Appended right after the spork default skin from the same BodyCatalogInit call,
                // so the two spork skins end the list in that order.
                Array.Resize(ref skinController.skins, skinController.skins.Length + 1);
                skinController.skins[skinController.skins.Length - 1] = MercBodyFemMercMonsoonSkinDefinition_JokeSkin;
                RoR2.BodyCatalog.skins[(int)RoR2.BodyCatalog.FindBodyIndex(bodyPrefab)] = skinController.skins;
            }
            catch (Exception e)
            {
                // Same handling as the other builders: the failure is logged and the remaining
                // setup in BodyCatalogInit continues.
                FemmeMercPlugin.InstanceLogger.LogWarning($"Failed to add \"{skinName}\" skin to \"{bodyName}\"");
                FemmeMercPlugin.InstanceLogger.LogError(e);
            }
        }
    }
}
