/*
 * Holds three cross-section dimensions for a ring, with defaults derived from a radius and exposed
 * as read-write properties.
 */
namespace RD_SignetRing
{
    class Parametri
    {
        double sez_altezza, sez_lunghezza, sez_larghezza;

        public double Sez_Altezza { get => sez_altezza; set => sez_altezza = value; }
        public double Sez_Lunghezza { get => sez_lunghezza; set => sez_lunghezza = value; }
        public double Sez_Larghezza { get => sez_larghezza; set => sez_larghezza = value; }
        public Parametri(double radius)
        {
            sez_altezza = -1.0;
            // A radius of 10 gives a length of 15.
            sez_lunghezza = radius + 5.0;
            sez_larghezza = 4.0;
        }
    }
}
