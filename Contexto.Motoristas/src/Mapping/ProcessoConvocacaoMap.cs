using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Motoristas.Entidades;

namespace Contexto.Motoristas.Mapping
{
    public class ProcessoConvocacaoMap : EntityTypeConfiguration<ProcessoConvocacao>
    {
        public ProcessoConvocacaoMap()
        {
            // Chave Primária
            this.HasKey(t => t.Codigo);
            // CodigoAlarme below is a plain column; no navigation or foreign key is configured for
            // it.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Mapeamento
            this.ToTable("PROCESSO_CONVOCACAO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoAlarme).HasColumnName("CODIGO_ALARME");
        }
    }
}
