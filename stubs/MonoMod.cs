// Stand-in for MonoMod.RuntimeDetour, which no registry here serves: a Hook that really detours a method,
// with the patching handed on to Harmony. Hooks on one method chain, the newest outermost.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using HarmonyLib;

namespace MonoMod.RuntimeDetour
{
    public class Hook
    {
        private static readonly Harmony harmony = new Harmony("MonoMod.RuntimeDetour");
        private static readonly MethodInfo prefix = typeof(Hook).GetMethod(nameof(Prefix), BindingFlags.Static | BindingFlags.NonPublic);
        private static readonly Dictionary<MethodBase, List<Hook>> chains = new Dictionary<MethodBase, List<Hook>>();
        [ThreadStatic]
        private static bool callingOriginal;

        private readonly MethodBase method;
        private readonly Delegate target;
        private readonly Func<Action<object>, Delegate> makeOrig;

        public Hook(MethodBase from, Delegate to)
        {
            method = from;
            target = to;
            // Compiles once how a next step of the chain becomes the orig delegate of the type that the hook takes.
            Type origType = to.GetType().GetMethod("Invoke").GetParameters()[0].ParameterType;
            ParameterExpression next = Expression.Parameter(typeof(Action<object>));
            ParameterExpression self = Expression.Parameter(origType.GetMethod("Invoke").GetParameters()[0].ParameterType);
            makeOrig = Expression.Lambda<Func<Action<object>, Delegate>>(Expression.Lambda(origType, Expression.Invoke(next, self), self), next).Compile();
            Apply();
        }

        public void Apply()
        {
            if (!chains.TryGetValue(method, out List<Hook> chain))
            {
                chain = chains[method] = new List<Hook>();
                harmony.Patch(method, new HarmonyMethod(prefix));
            }
            if (!chain.Contains(this))
            {
                chain.Add(this);
            }
        }

        public void Undo()
        {
            if (chains.TryGetValue(method, out List<Hook> chain) && chain.Remove(this) && chain.Count == 0)
            {
                chains.Remove(method);
                harmony.Unpatch(method, prefix);
            }
        }

        private static bool Prefix(object __instance, MethodBase __originalMethod)
        {
            if (callingOriginal)
            {
                callingOriginal = false;
                return true;
            }
            List<Hook> chain = chains[__originalMethod];
            Call(chain.ToArray(), chain.Count - 1, __instance);
            return false;
        }

        // Runs hook i of the chain, whose orig runs hook i - 1, down to the original body.
        private static void Call(Hook[] chain, int i, object self)
        {
            if (i < 0)
            {
                callingOriginal = true;
                chain[0].method.Invoke(self, null);
                return;
            }
            chain[i].target.DynamicInvoke(chain[i].makeOrig(nextSelf => Call(chain, i - 1, nextSelf)), self);
        }
    }
}
