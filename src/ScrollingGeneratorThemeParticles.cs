/*
 * Switches between particle systems and start colours, with one entry per theme in the parallel
 * lists particles and colors. A theme change records the old index and picks the new one, either
 * in order or at random. FadeParticles then decides the coroutines: fade the old system to
 * transparent and stop it, play and fade in the new one, or only blend the colour when both themes
 * share a system. Entries in particles may be null, meaning that theme shows no particles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScrollingGeneratorThemeParticles : ScrollingGeneratorThemeChange
{
    /// <summary>
    /// Disable fades alpha to 0 and then stops the system; Enable plays the system first, starting
    /// from transparent; Original only blends the colour.
    /// </summary>
    enum NextParticleState { Disable, Enable, Original }

    [Header("Particle specific settings")]
    public List<ParticleSystem> particles;
    public List<Color> colors;
    public bool randomOrder;
    public float particleFadeTime;

    /// <summary>
    /// Index of the theme being faded out. Initialise reads it before resetting it, and as an int
    /// field it is 0 on the first call.
    /// </summary>
    private int lastThemeIndex;
    private int currentThemeIndex;
    private int newPiecesSinceLastMatChange;

    public override void Initialise()
    {
        // Stop the initial particle pattern
        if (particles[lastThemeIndex] != null)
        {
            // Clears and stops the system of the theme last faded out, then restores its
            // configured colour, because a disabling fade leaves its alpha at 0.
            particles[lastThemeIndex].Clear();
            particles[lastThemeIndex].Stop();

            var mainModule = particles[lastThemeIndex].main;
            mainModule.startColor = colors[lastThemeIndex];
        }


        lastThemeIndex = 0;
        currentThemeIndex = 0;
        newPiecesSinceLastMatChange = 0;

        // Start the next particle pattern
        if (particles[currentThemeIndex] != null)
        {
            var mainModule = particles[currentThemeIndex].main;
            mainModule.startColor = colors[currentThemeIndex];

            particles[currentThemeIndex].Play();
        }
    }

    public override void PieceSpawned()
    {
        newPiecesSinceLastMatChange++;

        if(newPiecesSinceLastMatChange == changeThemeAfter)
        {
            lastThemeIndex = currentThemeIndex;

            int newTheme = currentThemeIndex;

            // If we only want to get the next theme
            if(!randomOrder)
            {
                newTheme++;

                // If we're over the scope, start from the beginning
                if(newTheme >= particles.Count)
                    newTheme = 0;

                currentThemeIndex = newTheme;
            }
            // If we want to get a random theme each time
            else
            {
                // Make sure we're getting a different theme
                while(newTheme == currentThemeIndex && particles.Count > 1)
                {
                    // Keeps redrawing until a different index comes up; with one entry the loop
                    // never runs.
                    newTheme = Random.Range(0, particles.Count);
                }

                currentThemeIndex = newTheme;
            }

            // Fade the last particle step out and the new one in
            FadeParticles(particleFadeTime);
        }

        if(newPiecesSinceLastMatChange == resetCounterAfter)
        {
            newPiecesSinceLastMatChange = 0;
        }
    }

    public override void Reset()
    {
        // Fades still running from a theme change stop, so none reaches the restarted system.
        StopAllCoroutines();

        // Stop the current particle pattern
        if (particles[currentThemeIndex] != null)
        {
            particles[currentThemeIndex].Clear();
            particles[currentThemeIndex].Stop();
        }

        Initialise();
    }

    public override void SwitchToTheme(int index, float time)
    {
        lastThemeIndex = currentThemeIndex;
        currentThemeIndex = index;
        FadeParticles(time);
        newPiecesSinceLastMatChange = 0;
    }

    private void FadeParticles(float time)
    {
        // There are four cases by null entries. Only the new entry present enables it, and only
        // the old one present disables it. Two different systems cross-fade, and one shared system
        // just blends colour. If both are null, or the system and colour are the same, nothing
        // starts.
        if (particles[lastThemeIndex] == null && particles[currentThemeIndex] != null)
        {
            StartCoroutine(Fade(particles[currentThemeIndex], time, colors[currentThemeIndex], NextParticleState.Enable));
        }
        else if (particles[lastThemeIndex] != null && particles[currentThemeIndex] == null)
        {
            StartCoroutine(Fade(particles[lastThemeIndex], time, colors[lastThemeIndex], NextParticleState.Disable));
        }
        else if (particles[lastThemeIndex] != null && particles[currentThemeIndex] != null)
        {
            if (particles[lastThemeIndex] != particles[currentThemeIndex])
            {
                StartCoroutine(Fade(particles[lastThemeIndex], time, colors[lastThemeIndex], NextParticleState.Disable));
                StartCoroutine(Fade(particles[currentThemeIndex], time, colors[currentThemeIndex], NextParticleState.Enable));
            }
            else if (colors[lastThemeIndex] != colors[currentThemeIndex])
            {
                StartCoroutine(Fade(particles[currentThemeIndex], time, colors[currentThemeIndex], NextParticleState.Original));
            }
        }
    }

    private IEnumerator Fade(ParticleSystem particle, float time, Color endColor, NextParticleState state)
    {
        float i = 0;
        // The rate turns the time into progress per second; for example, time 2 gives 0.5, so i
        // reaches 1 after about two seconds of frames.
        float rate = 1 / time;

        Color startingColor;

        if(state == NextParticleState.Enable)
        {
            // Enabling starts from the current RGB at alpha 0 and plays the system, so it fades in
            // toward endColor.
            startingColor = new Color(particle.main.startColor.color.r, particle.main.startColor.color.g, particle.main.startColor.color.b, 0f);
            particle.Play();
        }
        else
        {
            startingColor = particle.main.startColor.color;
        }

        // Disabling ends at the same RGB at alpha 0, so new particles fade out.
        if (state == NextParticleState.Disable)
            endColor.a = 0f;


        // main is a handle onto the system, so setting startColor through this copy still changes
        // the system, and the colour applies to particles emitted from then on.
        var particleMain = particle.main;

        while (i < 1)
        {
            i += Time.deltaTime * rate;
            particleMain.startColor = Color.Lerp(startingColor, endColor, i);
            yield return 0;
        }

        // Stop is called only after the loop, so a disabled system keeps emitting until it is
        // fully transparent.
        if(state == NextParticleState.Disable)
        {
            particle.Stop();
        }
    }
}
