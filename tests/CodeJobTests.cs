/*
 * Tests the code generation step, which writes IoHwAb.c and IoHwAb.h into a directory. Each test
 * starts from the project returned by Jobs.UpToGroups and gives both signals a signal port. It
 * then calls IoHwAbCodeGenerator.GenerateAbstractionCode with a per-test temporary directory. The
 * tests check the generated C text, the log messages and the code descriptor registered on the
 * module's implementation. The failure cases assert that the directory was never created, so the
 * generator stops before writing anything.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using IoHwAbExample;
using torneTec.SystemDesk.Entities.SoftwareSystems.Datatype;
using torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour;
using torneTec.SystemDesk.Plugins.BasicSw.IoHwAb;
using Xunit;

namespace IoHwAbTests
{
    /// <summary>Job 5: Generate Code.</summary>
    public class CodeJobTests : System.IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own random directory.
        /// The directory does not exist until the generator creates it.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "iohwab-" + Path.GetRandomFileName());

        public void Dispose()
        {
            // Failure-path tests never create the directory, and Directory.Delete throws on a
            // missing path, so the check is needed.
            if (Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }
        }

        private static ExampleProject WithSignalPorts()
        {
            ExampleProject example = Jobs.UpToGroups();
            // Both ports are set by model path. If either is left unset, generation fails with
            // ErrSignalPortNotSet, as SignalWithoutSignalPortWritesNothing shows.
            Jobs.SpeedSignal(example).SignalPort = ExampleProject.PathOf(example.DapSignalSpeed);
            Jobs.Lamp(example).SignalPort = ExampleProject.PathOf(example.DioChannelLamp);
            return example;
        }

        private void Generate(ExampleProject example)
        {
            IoHwAbCodeGenerator.GenerateAbstractionCode(example.IoHwAb, example.ModuleConfig, dir, example.Os, example.Rte, example.Dap, example.Dio);
        }

        /// <summary>
        /// This helper hides System.IO.File inside the class, which is why the framework type is
        /// fully qualified below.
        /// </summary>
        private string File(string name)
        {
            return System.IO.File.ReadAllText(Path.Combine(dir, name));
        }

        [Fact]
        public void WritesCompleteCAndRegistersTheFiles()
        {
            ExampleProject example = WithSignalPorts();
            Generate(example);

            string c = File("IoHwAb.c"), h = File("IoHwAb.h");
            Assert.Contains("#include \"Rte_IoHwAbSwc.h\"", c);
            // Traces the speed input path: a DAP read into an aux variable, then a conversion with
            // factor 0.5 and offset 2, then the RTE write. The \r\n\t line endings and tabs must
            // match exactly.
            Assert.Contains("Dap_Read_Speed(&io_AuxVar_1);\r\n\tIo_Signal_1 = ConvertPToI_uint16(io_AuxVar_1, 0.5, 2);\r\n\tRte_Write_P_SensorSwc_RP_Speed_Speed(Io_Signal_1);", c);
            Assert.Contains("void IoHwAb_SensorSwc_RP_Lamp_SetLamp(boolean value)", c);
            Assert.Contains("Dio_Write_SensorSwc_RP_Lamp_SetLamp(Io_Signal_2);", c);
            Assert.Contains("void Func_SensorSwc_RP_Lamp_SetLamp(void);", h);
            Assert.Contains("Dio_WriteChannel(DioChannel_Lamp,", h);
            // The last log entry must be InfoFileStorage, and its single parameter must be the
            // output directory.
            Assert.Equal("InfoFileStorage: " + dir, Jobs.Logged().Last() + ": " + torneTec.SystemDesk.Core.RawMessage.Log.Last().Parameters.Single().Value);
            // ImplementationRef is only reachable through the Module type, so the cast is needed.
            // The reference is then resolved to find the registered code descriptor.
            var implementation = (ImplementationValue)example.EcuConfig.Resolve(((torneTec.CmnEcuConfigBaseServices.Module)example.IoHwAb).ImplementationRef);
            CodeDescriptor descriptor = implementation.CodeDescriptors.Single();
            Assert.Equal("IoHwAbSwc", descriptor.Name);
            Assert.Equal(new[] { "IoHwAb.c:SystemDesk", "IoHwAb.h:SystemDesk" }, descriptor.Files.Select(f => f.Name + ":" + f.ToolName));
            Assert.NotEmpty(implementation.IdeProjectConfig.WorkingDirectory);

            // These stub headers supply just enough declarations for the generated file to
            // compile. Std_Types.h is forced in through -include, and -Werror turns any warning
            // into a failure. The test needs gcc on the PATH.
            System.IO.File.WriteAllText(Path.Combine(dir, "Std_Types.h"), "typedef unsigned char boolean, uint8; typedef unsigned short uint16; typedef double float64; typedef uint8 Std_ReturnType;\n#define STD_HIGH 1\n#define STD_LOW 0\n");
            System.IO.File.WriteAllText(Path.Combine(dir, "Rte_IoHwAbSwc.h"), "Std_ReturnType Rte_Write_P_SensorSwc_RP_Speed_Speed(uint16 data);\n");
            System.IO.File.WriteAllText(Path.Combine(dir, "Dio.h"), "void Dio_WriteChannel(uint8 channel, uint8 level);\n");
            var gcc = Process.Start(new ProcessStartInfo("gcc", "-fsyntax-only -Werror -Wall -include Std_Types.h IoHwAb.c") { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardError = true });
            // Standard error is read to the end before WaitForExit so that a full pipe cannot
            // block the child process.
            string errors = gcc.StandardError.ReadToEnd();
            gcc.WaitForExit();
            Assert.True(gcc.ExitCode == 0, errors);
        }

        [Fact]
        public void SignalWithoutSignalPortWritesNothing()
        {
            ExampleProject example = WithSignalPorts();
            Jobs.Lamp(example).SignalPort = null;
            Generate(example);

            Assert.Contains("ErrSignalPortNotSet", Jobs.Logged());
            Assert.False(Directory.Exists(dir));
        }

        [Fact]
        public void WithoutModuleConfigurationWritesNothing()
        {
            ExampleProject example = WithSignalPorts();
            // Passing a null module configuration must make ErrNotSelectedModule the last message
            // logged.
            IoHwAbCodeGenerator.GenerateAbstractionCode(example.IoHwAb, null, dir, example.Os, example.Rte, example.Dap, example.Dio);

            Assert.Equal("ErrNotSelectedModule", Jobs.Logged().Last());
            Assert.False(Directory.Exists(dir));
        }

        [Fact]
        public void DapSignalWithoutFunctionNameWritesNothing()
        {
            ExampleProject example = WithSignalPorts();
            example.DapSignalSpeed.DapAccessFunctionName = null;
            Generate(example);

            Assert.Contains("ErrEmptyFunctionName", Jobs.Logged());
            Assert.False(Directory.Exists(dir));
        }

        [Fact]
        public void OnlyTheOppositeConversionIsInverted()
        {
            // The only conversion is moved to the internal-to-physical slot, so the generator must
            // invert it. The expected 2 and -4 match inverting y = 0.5x + 2 into x = 2y - 4.
            ExampleProject example = WithSignalPorts();
            ((Scaling)example.Speed.DataType.Scaling).InternalToPhysConversion = ((Scaling)example.Speed.DataType.Scaling).PhysToInternalConversion;
            ((Scaling)example.Speed.DataType.Scaling).PhysToInternalConversion = null;
            Generate(example);

            Assert.Contains("Io_Signal_1 = ConvertPToI_uint16(io_AuxVar_1, 2, -4);", File("IoHwAb.c"));
        }

        [Fact]
        public void GroupSlowerThanItsSampleFunctionGetsACounter()
        {
            ExampleProject example = WithSignalPorts();
            // A group age of 0.05 over the 0.01 s sample period gives the counter start value 5.
            // The group is then serviced only when the counter reaches 0.
            example.IoHwAb.IoHwAbSignalGroup.GetContainerByName("Group_0_01_In").Age = 0.05;
            Generate(example);

            Assert.Contains("Io_Counter_1 = Io_Counter_1_Init;", File("IoHwAb.c"));
            Assert.Contains("if (Io_Counter_1 == 0)", File("IoHwAb.c"));
            Assert.Contains("#define Io_Counter_1_Init 5", File("IoHwAb.h"));
        }
    }
}
