// Stand-in for RoR2, the code of the game Risk of Rain 2, which can't run here: its body catalog, languages
// and skin types with the members that FemmeMerc calls, and one call that does the game's part for the Mercenary.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace RoR2
{
    public enum BodyIndex
    {
        None = -1
    }

    public class ResourceAvailability
    {
        private Action onAvailable;

        private bool available;

        public void CallWhenAvailable(Action callback)
        {
            if (available)
            {
                callback();
            }
            else
            {
                onAvailable += callback;
            }
        }

        public void MakeAvailable()
        {
            available = true;
            onAvailable?.Invoke();
            onAvailable = null;
        }
    }

    public static class BodyCatalog
    {
        public static ResourceAvailability availability = new ResourceAvailability();
        public static SkinDef[][] skins = new SkinDef[0][];
        private static GameObject[] bodyPrefabs = new GameObject[0];

        public static void Register(params GameObject[] newBodyPrefabs)
        {
            bodyPrefabs = newBodyPrefabs;
            skins = bodyPrefabs.Select(body => body.GetComponent<ModelLocator>()?.modelTransform.gameObject.GetComponent<ModelSkinController>()?.skins ?? new SkinDef[0]).ToArray();
            availability.MakeAvailable();
        }

        // The game's part: builds the Mercenary, whose model holds two base skins and five renderers, and registers it.
        public static GameObject RegisterMercenary()
        {
            var body = new GameObject("MercBody");
            var model = new GameObject("mdlMerc");
            model.transform.SetParent(body.transform);
            for (int i = 0; i < 5; i++)
            {
                var part = new GameObject("MercRenderer" + i);
                part.AddComponent<Renderer>();
                part.transform.SetParent(model.transform);
            }
            model.AddComponent<ModelSkinController>().skins = new[]
            {
                new SkinDef { name = "skinMercDefault", nameToken = "MERC_DEFAULT_SKIN_NAME", rootObject = model },
                new SkinDef { name = "skinMercAlt", nameToken = "MERC_ALT_SKIN_NAME", rootObject = model }
            };
            body.AddComponent<ModelLocator>().modelTransform = model.transform;
            Register(body);
            return body;
        }

        public static GameObject FindBodyPrefab(string bodyName)
        {
            return bodyPrefabs.FirstOrDefault(body => body.name == bodyName);
        }

        public static BodyIndex FindBodyIndex(GameObject bodyPrefab)
        {
            return (BodyIndex)Array.IndexOf(bodyPrefabs, bodyPrefab);
        }
    }

    public class Language
    {
        private readonly Dictionary<string, string> stringsByToken = new Dictionary<string, string>();

        public Language(string name)
        {
            this.name = name;
        }

        public string name { get; }

        // The game reads the language's string files here; none ship with the stand-in, so the table starts empty.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadStrings()
        {
            stringsByToken.Clear();
        }

        public void SetStringByToken(string token, string localizedString)
        {
            stringsByToken[token] = localizedString;
        }

        public string GetString(string token)
        {
            return stringsByToken.TryGetValue(token, out string localizedString) ? localizedString : token;
        }
    }

    public class ModelLocator : MonoBehaviour
    {
        public Transform modelTransform;
    }

    public class ModelSkinController : MonoBehaviour
    {
        public SkinDef[] skins;
    }

    public class CharacterModel : MonoBehaviour
    {
        public struct RendererInfo
        {
            public Material defaultMaterial;
            public UnityEngine.Rendering.ShadowCastingMode defaultShadowCastingMode;
            public bool ignoreOverlays;
            public Renderer renderer;
        }
    }

    public class UnlockableDef : ScriptableObject
    {
    }

    public class SkinDef : ScriptableObject
    {
        public Sprite icon;
        public string nameToken;
        public GameObject rootObject;
        public SkinDef[] baseSkins;
        public UnlockableDef unlockableDef;
        public GameObjectActivation[] gameObjectActivations;
        public CharacterModel.RendererInfo[] rendererInfos;
        public MeshReplacement[] meshReplacements;
        public MinionSkinReplacement[] minionSkinReplacements;
        public ProjectileGhostReplacement[] projectileGhostReplacements;
        internal Renderer[] rootRenderers;

        // The game bakes the skin from its root object here, so this fails while rootObject is unset.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Awake()
        {
            rootRenderers = rootObject.GetComponentsInChildren<Renderer>(true);
        }

        public struct GameObjectActivation
        {
        }

        public struct MeshReplacement
        {
            public Mesh mesh;
            public Renderer renderer;
        }

        public struct MinionSkinReplacement
        {
        }

        public struct ProjectileGhostReplacement
        {
        }
    }
}
