using System;
using System.Windows.Forms;

namespace RendaLix
{
    public class GrupaNaloga : Form
    {
        public int grupanalogaid;
        public GrupaNaloga(bool promjenaBaze) { }

        public struct grupaNaloga_struct
        {
            public string naziv, kategorijanamjene, sifranamjene, modelprimatelja, pnbprimatelja;
            public bool batchbooking;
            public grupaNaloga_struct(int grupanalogaid) { naziv = kategorijanamjene = sifranamjene = modelprimatelja = pnbprimatelja = ""; batchbooking = false; }
        }
    }
}
