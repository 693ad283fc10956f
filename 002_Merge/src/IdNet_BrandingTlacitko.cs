using UnityEngine;

/// <summary>
/// Druhova vrstva na tlačítka, která slouží k reklamní propagaci ostatních služeb IDNETu.
/// </summary>
public class IdNet_BrandingTlacitko : MonoBehaviour {

    /// <summary>
    /// Which service the button promotes.
    /// </summary>
    public enum TypTlacitka {
        IdNet,
        Y8,
        MoreGames
    }

    public TypTlacitka typTlacitka;

    /// <summary>
    /// Called by the button; on the IDNet platform it opens the promoted service's page on the portal.
    /// </summary>
    public void Proved() {
        if (PlatformyManager._IDNet)
            WebPortal.IdNet.Show("branding:" + typTlacitka);
    }
}
