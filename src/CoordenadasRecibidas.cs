/*
 * Two serializable classes hold an array of latitude and longitude float pairs.
 */
using UnityEngine;

[System.Serializable]
public class CoordenadasRecibidas 
{
    public Coordenadas[] coordenadas;
}

[System.Serializable]
public class Coordenadas
{
    public float latitud;
    public float longitud;
}
