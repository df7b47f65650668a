using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
namespace SistemaHonorarios
{
    /// <summary>
    /// Ventana principal: un menú por área (cada área agrega sus ítems en su archivo parcial),
    /// la clase en uso en una grilla de propiedades (sus propiedades son los datos del trabajo),
    /// el último resultado en una grilla de datos, avance y línea de estado con los archivos generados.
    /// </summary>
    public partial class FormPrincipal : Form
    {
        internal new MenuStrip Menu;
        internal PropertyGrid Propiedades;
        internal DataGridView Grilla;
        internal ProgressBar Barra;
        internal Label Etiqueta;
        internal ToolStripStatusLabel Estado;
        /// <summary>
        /// Pide un texto al usuario (título, valor propuesto); devuelve null si se cancela.
        /// </summary>
        internal Func<string, string, string> Pregunta;

        public FormPrincipal()
        {
            Text = "Sistema Honorarios - " + ClassParametros.RazonSocialCliente + " - " + ClassParametros.AnoTrabajo;
            Size = new Size(1000, 650);
            Pregunta = PideTexto;
            Menu = new MenuStrip();
            Propiedades = new PropertyGrid { Dock = DockStyle.Left, Width = 300 };
            Grilla = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false };
            Barra = new ProgressBar { Dock = DockStyle.Left, Width = 300 };
            Etiqueta = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
            Panel Avance = new Panel { Dock = DockStyle.Bottom, Height = 24 };
            Avance.Controls.Add(Etiqueta);
            Avance.Controls.Add(Barra);
            StatusStrip Linea = new StatusStrip();
            Estado = new ToolStripStatusLabel();
            Linea.Items.Add(Estado);
            Controls.Add(Grilla);
            Controls.Add(Propiedades);
            Controls.Add(Avance);
            Controls.Add(Linea);
            Controls.Add(Menu);
            MainMenuStrip = Menu;
            MenuCertificados();
            MenuCorreccion();
            MenuIva();
            MenuPersonal();
            MenuRemuneraciones();
            MenuInformes();
            MenuHerramientas();
        }

        partial void MenuCertificados();
        partial void MenuCorreccion();
        partial void MenuIva();
        partial void MenuPersonal();
        partial void MenuRemuneraciones();
        partial void MenuInformes();
        partial void MenuHerramientas();

        /// <summary>
        /// Agrega un menú de primer nivel; el texto lleva su tecla de acceso (&amp;).
        /// </summary>
        internal ToolStripMenuItem AgregaMenu(string Texto)
        {
            ToolStripMenuItem Item = new ToolStripMenuItem(Texto);
            Menu.Items.Add(Item);
            return Item;
        }

        /// <summary>
        /// Agrega un ítem que ejecuta el trabajo; un error se muestra en la línea de estado.
        /// </summary>
        internal ToolStripMenuItem AgregaItem(ToolStripMenuItem Padre, string Texto, Action Trabajo)
        {
            ToolStripMenuItem Item = new ToolStripMenuItem(Texto);
            Item.Click += (s, e) =>
            {
                Estado.Text = "";
                Cursor = Cursors.WaitCursor;
                try
                {
                    Trabajo();
                }
                catch (Exception Err)
                {
                    Estado.Text = "Error: " + Err.Message;
                }
                Cursor = Cursors.Default;
            };
            Padre.DropDownItems.Add(Item);
            return Item;
        }

        /// <summary>
        /// Muestra la clase en uso; si ya se muestra una de su tipo, la deja (con lo editado).
        /// </summary>
        internal T EnUso<T>(Func<T> Crea)
        {
            if (!(Propiedades.SelectedObject is T))
                Propiedades.SelectedObject = Crea();
            return (T)Propiedades.SelectedObject;
        }

        internal void MuestraTabla(DataTable Dt)
        {
            if (Grilla.RowCount > 0)
                Grilla.CurrentCell = Grilla[0, 0];
            Grilla.DataSource = Dt;
        }

        internal void MuestraArchivo(string Archivo)
        {
            Estado.Text = Archivo;
        }

        private string PideTexto(string Titulo, string Valor)
        {
            using (Form Dialogo = new Form { Text = Titulo, Size = new Size(420, 150), StartPosition = FormStartPosition.CenterParent })
            {
                TextBox Caja = new TextBox { Text = Valor, Dock = DockStyle.Top };
                Button Aceptar = new Button { Text = "&Aceptar", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                Button Cancelar = new Button { Text = "&Cancelar", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
                Dialogo.Controls.Add(Caja);
                Dialogo.Controls.Add(new Label { Text = Titulo, Dock = DockStyle.Top });
                Dialogo.Controls.Add(Aceptar);
                Dialogo.Controls.Add(Cancelar);
                Dialogo.AcceptButton = Aceptar;
                Dialogo.CancelButton = Cancelar;
                return Dialogo.ShowDialog(this) == DialogResult.OK ? Caja.Text : null;
            }
        }
    }
}
