/*
 * Spawns one GameObject for each listed type, with that type added as a component, then destroys
 * its own object.
 */
using System;
using UnityEngine;

namespace game
{
    public class PlatformMonoConstructor : MonoBehaviour
    {
        private readonly Type[] _androidTypes = new Type[] {  };

        private void Awake()
        {
            foreach (var type in _androidTypes)
            {
                new GameObject(type.Name, type);
            }

            Destroy(gameObject);
        }
    }
}
