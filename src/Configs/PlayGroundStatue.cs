/*
 * Describes one statue as an id, a three-value position, a scale, a Y rotation and a Y offset;
 * CopyData clones it with its own position array.
 */
using System;
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    [System.Serializable]
    public class PlayGroundStatue
    {
        public int id;
        public float[] position = new float[3];
        public float scale;
        public float rotationY;
        public float Yoffset;
        public PlayGroundStatue CopyData() {
            var result = new PlayGroundStatue();
            result.id = id;
            // Copies the position values into the copy's fresh three-slot array; a longer source
            // array would throw IndexOutOfRangeException here.
            for (int ___i = 0;___i < position.Length;___i++){
                result.position[___i] = position[___i];
            }
            result.scale = scale;
            result.rotationY = rotationY;
            result.Yoffset = Yoffset;
            return result;
        }
    }
}
