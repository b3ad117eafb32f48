/*
 * Tells Entity Framework how LinhaTerminalPontoOnibusRFID rows are stored in a Firebird table. It
 * sets a database-generated key, one column per property, and a required link to the
 * LinhaTerminalPontoOnibus whose RFIDs collection lists them.
 */
using Contexto.EditorLinhas.Entidades;
using System.Data.Entity.Infrastructure.Annotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.EditorLinhas.Mapping
{
    public class LinhaTerminalPontoOnibusRFIDMap : EntityTypeConfiguration<LinhaTerminalPontoOnibusRFID>
    {
        public LinhaTerminalPontoOnibusRFIDMap()
        {
            HasKey(t => t.Codigo);

            Property(t => t.Codigo)
            .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            ToTable("LINHAS_TERM_PONTO_ONIBUS_RFID ", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoLinhaTerminal).HasColumnName("CODIGO_LINHAS_TERMINAIS");
            Property(t => t.CodigoLinhaTerminalPontoOnibus).HasColumnName("CODIGO_LINHAS_TERM_PONTO_ONIBUS");
            Property(t => t.RFID).HasColumnName("RFID");

            // The link is required, so CodigoLinhaTerminalPontoOnibus cannot be null and each RFID
            // row belongs to exactly one LinhaTerminalPontoOnibus.
            HasRequired(t => t.LinhaTerminalPontoOnibus)
                .WithMany(t => t.RFIDs)
                .HasForeignKey(t => t.CodigoLinhaTerminalPontoOnibus);
        }
    }
}
