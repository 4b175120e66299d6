Custom/Scene/Grass
