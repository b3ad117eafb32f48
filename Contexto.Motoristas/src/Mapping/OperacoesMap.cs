using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Motoristas.Entidades;

namespace Contexto.Motoristas.Mapping
{
    public class OperacoesMap : EntityTypeConfiguration<Operacoes>
    {
        public OperacoesMap()
        {
            // Chave Primária
            this.HasKey(t => t.Codigo);
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Fixed length of one: EF rejects a longer value during SaveChanges, before it reaches
            // the database.
            this.Property(t => t.Apagado)
                .IsFixedLength()
                .HasMaxLength(1);

            // Mapeamento
            this.ToTable("OPERACOES", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            // CODIGOEMPRESA has no underscore here, unlike CODIGO_EMPRESA in other maps.
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
        }
    }
}
