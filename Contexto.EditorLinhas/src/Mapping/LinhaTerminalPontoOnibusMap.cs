using Contexto.EditorLinhas.Entidades;
using System.Data.Entity.Infrastructure.Annotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.EditorLinhas.Mapping
{
    public class LinhaTerminalPontoOnibusMap : EntityTypeConfiguration<LinhaTerminalPontoOnibus>
    {
        public LinhaTerminalPontoOnibusMap()
        {
            HasKey(t => t.Codigo);

            Property(t => t.Codigo)
            .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            ToTable("LINHAS_TERMINAIS_PONTO_ONIBUS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoLinhaEnlacePontoOnibus).HasColumnName("CODIGO_LINHA_ENL_PONTO_ONIBUS");
            // CodigoLinhaTerminal is a plain column with no navigation, so EF neither loads nor
            // checks the related terminal.
            Property(t => t.CodigoLinhaTerminal).HasColumnName("CODIGO_LINHA_TERMINAL");
            Property(t => t.DataHoraRealizadaPassagem).HasColumnName("HORA_REALIZADA_PASSAGEM");
            Property(t => t.DataHoraRealizadaParada).HasColumnName("HORA_REALIZADA_PARADA");

            // Required: a row cannot be saved without CODIGO_LINHA_ENL_PONTO_ONIBUS referencing an
            // existing record.
            HasRequired(t => t.LinhaEnlacePontoOnibus)
                .WithMany(t => t.LinhasTerminaisPontosOnibus)
                .HasForeignKey(d => d.CodigoLinhaEnlacePontoOnibus);
        }
    }
}
