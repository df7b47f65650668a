/*
 * Builds dBase III table files byte by byte so tests can hand the program its .DBF inputs. Escribe
 * parses each field spec into name, type, length and decimals and sums the record length. It then
 * writes the 32-byte header, one 32-byte descriptor per field, and each row as fixed-width text in
 * code page 1252. Cormonet is a shortcut that lays out CORMONET.DBF with its fifteen fields.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace SistemaHonorarios.Tests
{
    /// <summary>
    /// Writes a dBase III .DBF file (code page 1252) for the tests:
    ///   Dbf.Escribe(Path.Combine(Entorno.CarpetaDbf, "PROVEED.DBF"),
    ///       new[] { "MAEPRUT,N,9", "MAEPRAS,C,40", "MONTO,N,12,2", "FECHA,D", "ACTIVO,L" },
    ///       new object[] { 12345678, "Juan", 1500.5, new DateTime(2024, 3, 1), true },
    ///       new object[] { 7654321, "Ana", null, null, false });
    /// Field spec "NAME,TYPE[,LENGTH[,DECIMALS]]": C text (length), N/F number (length, decimals),
    /// D date (DateTime), L logical (bool). A null value is written blank.
    /// </summary>
    static class Dbf
    {
        /// <summary>CORMONET.DBF of the dBase folder: CORANO, CORMES and the factors COMES1..COMES13.</summary>
        public static void Cormonet(params object[][] filas)
        {
            // The record length is 1 + 4 + 2 + 13 × 8 = 111 bytes; called with no rows, it writes
            // a table that has only a header.
            Escribe(Path.Combine(Entorno.CarpetaDbf, "CORMONET.DBF"), new[] { "CORANO,N,4", "CORMES,N,2" }.Concat(Enumerable.Range(1, 13).Select(m => "COMES" + m + ",N,8,4")).ToArray(), filas);
        }

        public static void Escribe(string archivo, string[] campos, params object[][] filas)
        {
            var Cp = Encoding.GetEncoding(1252);
            int n = campos.Length;
            var Nom = new string[n]; var Tipo = new char[n]; var Lar = new int[n]; var Dec = new int[n];
            // Starts at 1 for the deletion-flag byte that begins every record, the space written
            // before each row below.
            int Largo = 1;
            for (int i = 0; i < n; i++)
            {
                var p = campos[i].Split(',');
                Nom[i] = p[0]; Tipo[i] = char.ToUpper(p[1][0]);
                // A missing length defaults to 8 for D (yyyyMMdd), 1 for L and 10 otherwise;
                // "FECHA,D" gives 8 and "MAEPRAS,C,40" gives 40.
                Lar[i] = p.Length > 2 ? int.Parse(p[2]) : Tipo[i] == 'D' ? 8 : Tipo[i] == 'L' ? 1 : 10;
                Dec[i] = p.Length > 3 ? int.Parse(p[3]) : 0;
                Largo += Lar[i];
            }
            using (var W = new BinaryWriter(File.Create(archivo)))
            {
                var Hoy = DateTime.Today;
                // Version byte 3, then today's date as year − 1900, month and day, so 2024 is
                // stored as 124.
                W.Write((byte)3); W.Write((byte)(Hoy.Year - 1900)); W.Write((byte)Hoy.Month); W.Write((byte)Hoy.Day);
                // Header length is the 32-byte main header, plus 32 bytes per field, plus the 0x0D
                // terminator; with 5 fields that is 33 + 160 = 193.
                W.Write(filas.Length); W.Write((short)(33 + 32 * n)); W.Write((short)Largo);
                // Fills the main header out to 32 bytes; the lone 3 lands at offset 29, the
                // language driver byte of the dBase header.
                W.Write(new byte[17]); W.Write((byte)3); W.Write(new byte[2]);
                for (int i = 0; i < n; i++)
                {
                    var Cab = new byte[32];
                    // The name fills the first bytes of the zeroed descriptor; the type sits at
                    // offset 11, the length at 16 and the decimals at 17.
                    Cp.GetBytes(Nom[i]).CopyTo(Cab, 0);
                    Cab[11] = (byte)Tipo[i]; Cab[16] = (byte)Lar[i]; Cab[17] = (byte)Dec[i];
                    W.Write(Cab);
                }
                W.Write((byte)0x0D);
                foreach (var Fila in filas)
                {
                    // A space marks the record as not deleted.
                    W.Write((byte)' ');
                    for (int i = 0; i < n; i++)
                    {
                        object v = Fila[i];
                        string s = "";
                        if (v != null)
                        {
                            switch (Tipo[i])
                            {
                                case 'N': case 'F':
                                    // Numbers are written fixed-point with the invariant '.' and
                                    // right-aligned, so 1500.5 in N,12,2 becomes "     1500.50".
                                    s = Convert.ToDouble(v).ToString("F" + Dec[i], CultureInfo.InvariantCulture).PadLeft(Lar[i]); break;
                                case 'D': s = ((DateTime)v).ToString("yyyyMMdd"); break;
                                case 'L': s = (bool)v ? "T" : "F"; break;
                                default: s = v.ToString(); break;
                            }
                        }
                        // Each field is space-filled first, so nulls stay blank and short text is
                        // padded on the right; text longer than the field keeps only its first
                        // bytes.
                        var b = new byte[Lar[i]];
                        for (int k = 0; k < b.Length; k++) b[k] = (byte)' ';
                        var Bs = Cp.GetBytes(s);
                        Array.Copy(Bs, b, Math.Min(Bs.Length, b.Length));
                        W.Write(b);
                    }
                }
                // 0x1A closes the file after the last record.
                W.Write((byte)0x1A);
            }
        }
    }
}
