# `make` builds UnityEngine.dll, the stand-in engine bin/engine, the example and the tests;
# `make test` runs the tests and `make run` the example in the stand-in engine.
NUGET = $(shell dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
XUNIT = $(NUGET)xunit.runner.console/2.9.3/tools/net48/xunit.console.exe

all: bin/engine
	dotnet build -v q example/Example.csproj
	dotnet build -v q tests/Tests.csproj

bin/engine: stubs/engine.c
	mkdir -p bin
	gcc -O2 -Wall -rdynamic -o $@ $< $$(pkg-config --cflags --libs mono-2)

test: all
	bin/engine $(XUNIT) tests/bin/Debug/net48/Tests.dll -noappdomain -parallel none

run: all
	bin/engine example/bin/Debug/net48/Example.exe

.PHONY: all test run
