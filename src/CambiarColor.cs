/*
 * Switches a button label between a normal and a pressed colour across four pointer events.
 * Pressing a label that already has the pressed colour sets bloquearActivo, so the next Release
 * leaves it coloured; otherwise Release restores the normal colour. While bloquearNormal is set,
 * Exit and Enter swap the colour as the pointer leaves and comes back.
 */
using UnityEngine;
using UnityEngine.UI;

public class CambiarColor : MonoBehaviour
{

    public Text textoBoton;
    public Color colorNormal;
    public Color colorPresionado;

    private bool bloquearActivo;
    private bool bloquearNormal;

    public void Pressed()
    {
        if (!textoBoton.color.Equals(colorPresionado))
        {
            bloquearActivo = false;
            bloquearNormal = true;
            if (textoBoton != null)
                textoBoton.color = colorPresionado;
        }
        else
        {
            bloquearActivo = true;
        }
    }

    public void Exit()
    {
        if (bloquearNormal && textoBoton != null)
        {
            textoBoton.color = colorNormal;
        }
    }

    public void Enter()
    {
        if (bloquearNormal && textoBoton != null)
        {
            textoBoton.color = colorPresionado;
        }
    }

    public void Release()
    {
        if (!bloquearActivo)
        {
            bloquearNormal = false;
            if (textoBoton != null)
                textoBoton.color = colorNormal;
        }
    }
}
