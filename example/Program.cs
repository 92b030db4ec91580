using System;
using System.Linq;
using UnityEngine;

namespace FemmeMerc.Example
{
    // Does the host's part: adds the plugin as BepInEx does, then registers the Mercenary and loads languages as the game does.
    public static class Program
    {
        public static void Main()
        {
            // In the stub engine AddComponent runs Awake and Start before it returns, so the
            // plugin is fully set up by the next line.
            FemmeMercPlugin plugin = new GameObject("BepInEx_Manager").AddComponent<FemmeMercPlugin>();
            Console.WriteLine($"Config: {plugin.Config.ConfigFilePath}");
            Console.WriteLine($"Enable/Disable Something Dumb = {FemmeMercPlugin.setGS.Value}");

            GameObject mercBody = RoR2.BodyCatalog.RegisterMercenary();
            // Renderers come back depth-first in SetParent order, and neither the body nor mdlMerc
            // has one, so index i here is MercRenderer i.
            Renderer[] renderers = mercBody.GetComponent<RoR2.ModelLocator>().modelTransform.gameObject.GetComponentsInChildren<Renderer>(true);
            foreach (RoR2.SkinDef skin in RoR2.BodyCatalog.skins[(int)RoR2.BodyCatalog.FindBodyIndex(mercBody)])
            {
                // The game's own skins have no baseSkins and print "-". Single throws if a skin
                // lists other than exactly one base.
                Console.WriteLine($"MercBody skin {skin.name}: \"{skin.nameToken}\", based on {skin.baseSkins?.Single().name ?? "-"}");
                foreach (RoR2.CharacterModel.RendererInfo info in skin.rendererInfos ?? new RoR2.CharacterModel.RendererInfo[0])
                {
                    // IndexOf gives -1 for a renderer that is not under this model.
                    Console.WriteLine($"  renderer {Array.IndexOf(renderers, info.renderer)}: material {info.defaultMaterial.name}, shader {info.defaultMaterial.shader.name}");
                }
                foreach (RoR2.SkinDef.MeshReplacement replacement in skin.meshReplacements ?? new RoR2.SkinDef.MeshReplacement[0])
                {
                    Console.WriteLine($"  renderer {Array.IndexOf(renderers, replacement.renderer)}: mesh {replacement.mesh.name}");
                }
            }

            foreach (string name in new[] { "en", "fr" })
            {
                var language = new RoR2.Language(name);
                language.LoadStrings();
                // The stub LoadStrings empties the table, so GetString falls back to the token
                // itself unless a string was set for it after loading.
                Console.WriteLine($"{name}: ALRIVIA_SKIN_FEMMERCSKINDEFINITION_NAME = {language.GetString("ALRIVIA_SKIN_FEMMERCSKINDEFINITION_NAME")}");
            }
        }
    }
}
