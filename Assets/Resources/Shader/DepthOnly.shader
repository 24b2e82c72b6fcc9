Shader "DepthOnly" { SubShader { Pass { ColorMask 0 } } }
