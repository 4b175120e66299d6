// Stand-in for Unity's AddComponentMenu attribute (editor menu path; no effect here).
using System;

namespace UnityEngine
{
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
