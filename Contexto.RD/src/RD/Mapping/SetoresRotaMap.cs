using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.RD.Entidades;

namespace Contexto.RD.Mapping
{
    /// <summary>
    /// Maps SetorRota to SETORES_ROTAS with an identity key, using the same one-character Apagado
    /// rule as SETORES.
    /// </summary>
    public class SetoresRotaMap : EntityTypeConfiguration<SetorRota>
    {
        public SetoresRotaMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Apagado must be present and exactly one fixed-length character wide.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("SETORES_ROTAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoSetor is mapped as a column only; no navigation to Setor is configured here.
            this.Property(t => t.CodigoSetor).HasColumnName("CODIGOSETOR");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Apelido).HasColumnName("APELIDO");
            this.Property(t => t.Cor).HasColumnName("COR");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.Ativo).HasColumnName("ATIVO");
            this.Property(t => t.InicioSequencia).HasColumnName("INICIO_SEQUENCIA");
            this.Property(t => t.Crc).HasColumnName("CRC");
            this.Property(t => t.ModoEdicao).HasColumnName("MODO_EDICAO");
            this.Property(t => t.UltimoPonto).HasColumnName("ULTIMO_PONTO");
            this.Property(t => t.DataAtivacao).HasColumnName("DATA_ATIVACAO");
            this.Property(t => t.Processado).HasColumnName("PROCESSADO");
            this.Property(t => t.PacmanSeletivo).HasColumnName("PACMAN_SELETIVO");
            this.Property(t => t.Minerado).HasColumnName("MINERADO");
            // The last-activation and last-deactivation timestamps are kept apart from
            // DataAtivacao.
            this.Property(t => t.DataHoraUltAtivacao).HasColumnName("DATAHORA_ULT_ATIVACAO");
            this.Property(t => t.DataHoraUltDesativacao).HasColumnName("DATAHORA_ULT_DESATIVACAO");
        }
    }
}
