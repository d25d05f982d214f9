# make test: builds WifiLocations, its stand-ins (stubs/) and its tests, and runs the tests on a
#            fresh phone folder under Xvfb.
# make run:  starts WifiLocations on the stand-ins, with the phone folder $(PHONE).
PHONE ?= $(HOME)/.wifilocations
STUBS := $(CURDIR)/stubs/bin
LIBS := ril iphlpapi coredll wzcsapi BthUtil aygshell
# Every such phone lists its power-managed network device class under the Suspend power state.
SUSPEND := registry/LocalMachine/system/currentcontrolset/control/power/state/suspend/{98C5250D-C29A-4985-AE5F-AFE5367E5006}
# Sets up the phone folder $(1) with its registry and runs what follows in it on the stand-ins.
ONPHONE = mkdir -p "$(1)/$(SUSPEND)" && cd "$(1)" && WIFILOCS_PHONE="$(1)" MONO_REGISTRY_PATH="$(1)/registry" LD_LIBRARY_PATH="$(STUBS)"

.PHONY: test run

$(STUBS)/libphone.so: stubs/phone.c
	mkdir -p $(STUBS)
	gcc -Wall -shared -fPIC -o $@ $<
	for lib in $(LIBS); do ln -sf libphone.so $(STUBS)/lib$$lib.so; done

test: $(STUBS)/libphone.so
	dotnet build tests
	phone=$$(mktemp -d) && $(call ONPHONE,$$phone) xvfb-run -a dotnet test --no-build $(CURDIR)/tests

run: $(STUBS)/libphone.so
	dotnet build src
	[ -f "$(PHONE)/cell" ] || { mkdir -p "$(PHONE)" && echo 1234-5678 > "$(PHONE)/cell"; }
	$(call ONPHONE,$(PHONE)) $(if $(DISPLAY),,xvfb-run -a) mono $(CURDIR)/src/bin/Debug/net48/WifiLocations.exe
