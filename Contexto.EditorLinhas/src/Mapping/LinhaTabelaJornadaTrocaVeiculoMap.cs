using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    /// <summary>
    /// Maps LinhaTabelaJornadaTrocaVeiculo to VIEW_LTJ_TROCA_VEICULO. Each row carries a flag and
    /// an optional vehicle code for every day of the week.
    /// </summary>
    public class LinhaTabelaJornadaTrocaVeiculoMap : EntityTypeConfiguration<LinhaTabelaJornadaTrocaVeiculo>
    {
        public LinhaTabelaJornadaTrocaVeiculoMap()
        {
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // All seven day flags, Segunda through Domingo, follow the same rule. Each is required
            // and fixed at one character, so EF validation rejects a null or longer value.
            this.Property(t => t.Segunda)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Terca)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Quarta)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Quinta)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Sexta)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Sabado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Domingo)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.ToTable("VIEW_LTJ_TROCA_VEICULO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoLinha).HasColumnName("CODIGO_LINHA");
            this.Property(t => t.CodigoGrupo).HasColumnName("CODIGO_GRUPO");
            this.Property(t => t.IdentificadorLinha).HasColumnName("IDENTIFICADOR_LINHA");
            this.Property(t => t.IdentificadorTabela).HasColumnName("IDENTIFICADOR_TABELA");
            this.Property(t => t.IdentificadorJornada).HasColumnName("IDENTIFICADOR_JORNADA");
            this.Property(t => t.DescricaoLinha).HasColumnName("DESCRICAO_LINHA");
            this.Property(t => t.Segunda).HasColumnName("SEGUNDA");
            this.Property(t => t.Terca).HasColumnName("TERCA");
            this.Property(t => t.Quarta).HasColumnName("QUARTA");
            this.Property(t => t.Quinta).HasColumnName("QUINTA");
            this.Property(t => t.Sexta).HasColumnName("SEXTA");
            this.Property(t => t.Sabado).HasColumnName("SABADO");
            this.Property(t => t.Domingo).HasColumnName("DOMINGO");
            // Each CodigoVeiculo column pairs by name with a day flag, but they are separate
            // columns and nothing here ties their values together.
            this.Property(t => t.CodigoVeiculoSegunda).HasColumnName("CODIGO_VEICULO_SEGUNDA");
            this.Property(t => t.CodigoVeiculoTerca).HasColumnName("CODIGO_VEICULO_TERCA");
            this.Property(t => t.CodigoVeiculoQuarta).HasColumnName("CODIGO_VEICULO_QUARTA");
            this.Property(t => t.CodigoVeiculoQuinta).HasColumnName("CODIGO_VEICULO_QUINTA");
            this.Property(t => t.CodigoVeiculoSexta).HasColumnName("CODIGO_VEICULO_SEXTA");
            this.Property(t => t.CodigoVeiculoSabado).HasColumnName("CODIGO_VEICULO_SABADO");
            this.Property(t => t.CodigoVeiculoDomingo).HasColumnName("CODIGO_VEICULO_DOMINGO");
            // CODIGOUSUARIO has no underscore, unlike the other CODIGO_ columns here.
            this.Property(t => t.CodigoUsuario).HasColumnName("CODIGOUSUARIO");
            this.Property(t => t.HoraInicioJornada).HasColumnName("HORA_INICIO_JORNADA");
            this.Property(t => t.HoraFimJornada).HasColumnName("HORA_FIM_JORNADA");

            // There are seven optional relationships, one per day, and each has its own inverse
            // collection on Veiculo. EF cannot map one navigation to two relationships, so a new
            // day link needs a new collection.
            this.HasOptional(t => t.VeiculoSegunda)
                .WithMany(t => t.VeiculosJornadasSegunda)
                .HasForeignKey(d => d.CodigoVeiculoSegunda);
            this.HasOptional(t => t.VeiculoTerca)
                .WithMany(t => t.VeiculosJornadasTerca)
                .HasForeignKey(d => d.CodigoVeiculoTerca);
            this.HasOptional(t => t.VeiculoQuarta)
                .WithMany(t => t.VeiculosJornadasQuarta)
                .HasForeignKey(d => d.CodigoVeiculoQuarta);
            this.HasOptional(t => t.VeiculoQuinta)
                .WithMany(t => t.VeiculosJornadasQuinta)
                .HasForeignKey(d => d.CodigoVeiculoQuinta);
            this.HasOptional(t => t.VeiculoSexta)
                .WithMany(t => t.VeiculosJornadasSexta)
                .HasForeignKey(d => d.CodigoVeiculoSexta);
            this.HasOptional(t => t.VeiculoSabado)
                .WithMany(t => t.VeiculosJornadasSabado)
                .HasForeignKey(d => d.CodigoVeiculoSabado);
            // A null day code, e.g. CodigoVeiculoDomingo, leaves that day without a vehicle.
            this.HasOptional(t => t.VeiculoDomingo)
                .WithMany(t => t.VeiculosJornadasDomingo)
                .HasForeignKey(d => d.CodigoVeiculoDomingo);
        }
    }
}
