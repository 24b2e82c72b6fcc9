Shader "MaskWithCutoutTex" { Properties { _MainTex ("Base", 2D) = "white" {} } SubShader { Pass { SetTexture [_MainTex] } } }
