using System;
using System.Linq;
using System.Web;
using Area.Comum.Models;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using InfraEstrutura.Acesso;

namespace Area.Comum.Helpers
{
    public static class HelperAdmin
    {
        /// <summary>
        /// Reads the version from the first loaded assembly whose full name contains "Area.Comum";
        /// that assembly must be loaded.
        /// </summary>
        public static VersaoSistema getVersaoAtual()
        {
            var version = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.FullName.Contains("Area.Comum"));
            VersaoSistema versaoSistema = new VersaoSistema();
            var fi = new System.IO.FileInfo(version.Location);
            var creationTime = fi.CreationTime;
            versaoSistema.DataVersao = creationTime.ToString("dd/MM/yy HH:mm");
            // A new version is flagged for two days after the file was created: created on the 1st
            // at 10:00, flagged until the 3rd at 10:00.
            versaoSistema.PossuiNovaVersao = creationTime.AddDays(2) >= DateTime.Now;
            versaoSistema.VersaoAtual = version.GetName().Version.ToString();
            return versaoSistema;
        }
    }
}
