// Shared resource hooks: ShaderManager.Init hands its shader lookup to the resource layer here.
using System;
using UnityEngine;

namespace OpenResource
{
    public class ResCommon
    {
        public static readonly ResCommon instance = new ResCommon();

        public Func<string, bool, Shader> findShader;
    }
}
