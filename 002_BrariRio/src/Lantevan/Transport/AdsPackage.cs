/*
 * Holds a list of game ad banners, passed around as one object.
 */
using System.Collections.Generic;

namespace Lantevan.Transport
{
    public class AdsPackage
    {
        public List<GameAdBanner> ads;
    }
}
