/*
 * Declares three ad placements and three ad modes: None, Test and Live.
 */
using UnityEngine;

namespace Flurry
{
public enum AdType
{
    Fullscreen, 
        BannerTop,
        BannerBottom,
};

public enum Ads
{
    None,
        Test,
        Live
}
}
